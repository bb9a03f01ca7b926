/*
 * Checks enemies: spawn timing and cap, weighted choice of type, how a hit lands by element, the
 * chain and blast effects of metal and explosive enemies, and the four status effects over their
 * 10 s life. Most tests clear the scene with Play.Game and place enemies from the game's own
 * prefabs with Play.Place, then read health, speed, bars and console output after typed waits. The
 * first test boots instead, so the spawner runs on its own timer.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void OneSpawnsEvery5sUpToMaxAndFallsWithItsBarAbove()
    {
        // Boot rather than Game, so the spawn timer stays live.
        Play.Boot(1);
        Play.Do("wait 0.04");
        Enemy first = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy")).GetComponent<Enemy>();
        float y = first.transform.position.y;
        Play.Do("wait 1");
        // It fell 0.5 in 1 s, compared to two decimal places.
        Assert.Equal(y - 0.5f, first.transform.position.y, 2);
        // The health bar lives in screen space; it must track the point 0.75 above the enemy to
        // within a pixel.
        Vector3 above = Camera.main.WorldToScreenPoint(first.transform.position + new Vector3(0, 0.75f, 0));
        Assert.True(Vector3.Distance(above, first.enemyUI.transform.position) < 1);
        Assert.Equal(10, first.enemyUI.GetComponentInChildren<Slider>().value);
        Play.Do("wait 4.1");
        // At about 5.14 s a second enemy has appeared.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Play.Enemies.maxEnemies = 2;
        // With the cap at 2, the next 10 s, long enough for two more spawns 5 s apart, add none.
        Play.Do("wait 10");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }

    [Fact]
    public void ATypeWithNoWeightNeverSpawns()
    {
        Play.Game();
        Play.Enemies.enemyPercentages = new float[] { 0, 100, 0, 0, 0 };
        // Raising the cap keeps the 400 direct spawns from being held back by it.
        Play.Enemies.maxEnemies = 1000;
        // SpawnEnemy is a non-public instance method, invoked by reflection to spawn without
        // waiting out the timer.
        MethodInfo spawn = typeof(EnemyManager).GetMethod("SpawnEnemy", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < 400; i++)
        {
            spawn.Invoke(Play.Enemies, null);
        }
        // The only nonzero weight is at index 1, and every spawned enemy must be Fiery.
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), enemy => Assert.IsType<Fiery>(enemy.GetComponent<Enemy>()));
    }

    [Fact]
    public void AHitThatLandsFlashesTheEnemyAndPlaysItsSound()
    {
        Play.Game();
        Flesh flesh = Play.Place<Flesh>(0, 1);
        // Water takes nothing off a Flesh enemy, so there is no sound and no flash.
        Assert.DoesNotContain("Sound", Play.Output(() => flesh.DamageEnemy(1, DamageStatusType.Water)));
        Assert.False(flesh.flashing);
        Assert.Contains("Sound: Hit", Play.Output(() => flesh.DamageEnemy(1, DamageStatusType.Fire)));
        // Fire takes 2 off the full 10; at the table's modifier of 1.25 the same hit takes 2.5.
        Assert.Equal(8, flesh.enemyUI.GetComponentInChildren<Slider>().value);
        Play.Do("wait 0.3");
        // By 0.3 s it shows red; a second later the flash has ended and it is white again.
        Assert.Equal(Color.red, flesh.GetComponent<SpriteRenderer>().color);
        Play.Do("wait 1");
        Assert.False(flesh.flashing);
        Assert.Equal(Color.white, flesh.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void AnEnemyHitBeforeItsFirstFrameShowsTheHitOnItsBar()
    {
        Play.Game();
        // No wait follows Instantiate, so the hit lands before the enemy's first frame and the bar
        // must still show it.
        Enemy enemy = Object.Instantiate(Play.Enemies.enemyPrefab[(int)EnemyType.Flesh], new Vector3(0, 5, 0), Quaternion.identity).GetComponent<Enemy>();
        enemy.DamageEnemy(1, DamageStatusType.Fire);
        Assert.Equal(8, enemy.health);
        Assert.Equal(8, enemy.enemyUI.GetComponentInChildren<Slider>().value);
    }

    /// <summary>
    /// Health after one point of fire, water, lightning and acid on a corroded enemy at 9.5.
    /// </summary>
    [Theory]
    [InlineData(EnemyType.Flesh, 7, 9.5, 8.25, 8.25)]
    [InlineData(EnemyType.Fire, 10, 7, 8.25, 8.25)]
    [InlineData(EnemyType.Water, 8.25, 9.5, 7, 8.25)]
    [InlineData(EnemyType.Metal, 8.25, 8.25, 9.5, 7)]
    [InlineData(EnemyType.Explosive, 0, 9.5, 0, 8.25)]
    public void EachEnemyTakesEachElementByItsTable(EnemyType type, float fire, float water, float lightning, float acid)
    {
        Play.Game();
        DamageStatusType[] elements = { DamageStatusType.Fire, DamageStatusType.Water, DamageStatusType.Lightning, DamageStatusType.Acid };
        float[] health = new float[4];
        for (int i = 0; i < 4; i++)
        {
            // Enemies sit 6 apart at x = -9, -3, 3 and 9, farther than the 5-unit reach of chains
            // and blasts, so each hit stays on its own enemy.
            Enemy enemy = Object.Instantiate(Play.Enemies.enemyPrefab[(int)type], new Vector3(6 * i - 9, 1, 0), Quaternion.identity).GetComponent<Enemy>();
            // One frame first, so the health and modifier set next are the values the hit meets.
            Play.Do("wait 0.02");
            enemy.health = 9.5f;
            // With a modifier of 1.25, a doubled element leaves 9.5 - 1 × 2 × 1.25 = 7, a plain
            // one leaves 8.25, and one that does nothing leaves 9.5.
            enemy.damageModifier = 1.25f;
            enemy.DamageEnemy(1, elements[i]);
            health[i] = enemy.health;
        }
        Assert.Equal(new[] { fire, water, lightning, acid }, health);
    }

    [Fact]
    public void MetalChainsLightningOnceAndAnExplosiveBlastsOnceAtEnemiesWithin5AndTheWall()
    {
        Play.Game();
        // Metal and the explosive are 1 apart; near is 3 from the explosive and 4 from the metal,
        // far is 6 and 7 away, outside the 5-unit reach.
        Metal metal = Play.Place<Metal>(0, 1);
        Explosive explosive = Play.Place<Explosive>(1, 1);
        Flesh near = Play.Place<Flesh>(4, 1);
        Flesh far = Play.Place<Flesh>(7, 1);
        // A second effect in each prefab, to be let loose like the first.
        new GameObject("Spark").transform.SetParent(metal.lightning.transform);
        new GameObject("Smoke").transform.SetParent(explosive.explosion.transform);
        string output = Play.Output(() =>
        {
            Play.Cast(ElementEnum.Lightning, ShapeEnum.Circle, CastEnum.Instant, 0.5f, 1);
            Play.Do("wait 0.1");
        });
        // The cast and its chain reactions must log no exception.
        Assert.DoesNotContain("Exception", output);
        Assert.NotNull(GameObject.Find("Spark"));
        Assert.NotNull(GameObject.Find("Smoke"));
        // Unity's overloaded == reports a destroyed object as null, though the C# reference itself
        // is not null.
        Assert.True(explosive == null);
        // The blast also reaches the wall, taking it from 100 to 99.
        Assert.Equal(99, Play.Castle.castleHealth);
        Assert.Equal(9, metal.health);
        Assert.Equal(10 - 3 - 2, near.health);
        Assert.Equal(10, far.health);
    }

    /// <summary>
    /// What each effect changes, one second in: Burning's health, Soaked's speed, Corroding's
    /// damage modifier and Shocked's wall cooldown.
    /// </summary>
    [Theory]
    [InlineData(StatusEffectEnum.Burning, 9.4)]
    [InlineData(StatusEffectEnum.Soaked, 25 / 6.0)]
    [InlineData(StatusEffectEnum.Corroding, 1.25)]
    [InlineData(StatusEffectEnum.Shocked, 1.5)]
    public void AStatusEffectActsShowsItsSlotAndIsUndoneAfter10s(StatusEffectEnum effect, float during)
    {
        Play.Game();
        // Left moving at its default speed, so Soaked's change to speed can be seen.
        Flesh flesh = Play.Place<Flesh>(0, 4, false);
        // Indexes by the effect's enum value, so this array's order must match Burning, Soaked,
        // Corroding, Shocked.
        System.Func<float> measure = () => new[] { flesh.health, flesh.speed, flesh.damageModifier, flesh.hitCoolDown }[(int)effect];
        float before = measure();
        flesh.AddStatusEffect(effect);
        Play.Do("wait 1");
        Assert.Equal(during, measure(), 3);
        GameObject slot = flesh.statusEffectGameObjects[(int)effect];
        Assert.True(slot.activeSelf);
        // The fill reads about 0.1 after 1 s of a 10 s effect.
        Assert.InRange(slot.transform.Find("Fill").GetComponent<Image>().fillAmount, 0.09f, 0.11f);
        // Adding the same effect again must not stack a second instance.
        flesh.AddStatusEffect(effect);
        Play.Do("wait 0.02");
        Assert.Single(flesh.statusEffects);
        // About 10.1 s have now passed since the effect was added, past its 10 s.
        Play.Do("wait 9.1");
        float after = measure();
        Assert.False(slot.activeSelf);
        Assert.Empty(flesh.statusEffects);
        Assert.Null(flesh.GetComponent<StatusEffect>());
        Play.Do("wait 1");
        Assert.Equal(after, measure());
        // Health lost to Burning stays lost; the other three values must return to where they
        // started.
        if (effect != StatusEffectEnum.Burning)
        {
            Assert.Equal(before, after);
        }
    }
}
