/*
 * Checks the game loop: Space freezes falling enemies, spell timers, dealing and Time.time until
 * pressed again, and an enemy at the wall wears it down until the game scene reloads with a full
 * wall.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    [Fact]
    public void SpacePausesAndResumesWithCardsEnemiesAndSpellsStill()
    {
        Play.Game();
        Flesh flesh = Play.Place<Flesh>(0, 3, false);
        Lingering lingering = (Lingering)Play.Cast(ElementEnum.Fire, ShapeEnum.Circle, CastEnum.Lingering, -3, 0).spell.cast;
        Play.Do("key Space");
        Assert.True(Singleton<GameController>.instance.paused);
        // Snapshot taken while paused; every value must be unchanged after 5 s.
        float y = flesh.transform.position.y, spellTime = lingering.timeTillDelete, time = Time.time;
        int cards = Play.Cards.cards.Count;
        Play.Do("wait 5");
        Assert.Equal(y, flesh.transform.position.y);
        Assert.Equal(spellTime, lingering.timeTillDelete);
        Assert.Equal(cards, Play.Cards.cards.Count);
        Assert.Equal(time, Time.time);
        Play.Do("key Space", "wait 1");
        Assert.False(Singleton<GameController>.instance.paused);
        // One second after resuming, the enemy has fallen further and the spell's timer has run
        // down.
        Assert.True(flesh.transform.position.y < y);
        Assert.True(lingering.timeTillDelete < spellTime);
    }

    [Fact]
    public void AnEnemyAtTheWallWearsItDownEvery075sAndTheSceneReloadsAt0()
    {
        Play.Game();
        Flesh flesh = Play.Place<Flesh>(0, -1.5f, false);
        Play.Do("wait 0.5");
        Assert.True(flesh.hitCastle);
        // Falling from -1.5, it stops at the wall near -1.7.
        Assert.Equal(-1.7f, flesh.transform.position.y, 2);
        Play.Do("wait 1.5");
        CastleManager castle = Play.Castle;
        // Two hits of 1 in 1.5 s, at 0.75 s apart.
        Assert.Equal(98, castle.castleHealth);
        Assert.Equal(98, castle.healthBar.GetComponent<Slider>().value);
        // The bar colour lerps from red to green by health / 100, here 0.98.
        Assert.Equal(Color.Lerp(Color.red, Color.green, 0.98f), castle.healthBarFill.GetComponent<Image>().color);
        castle.castleHealth = 0.5f;
        Play.Do("wait 0.8");
        // Unity's == reports the destroyed old wall as null; Play.Castle then finds the reloaded
        // wall at 100.
        Assert.True(castle == null);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(100, Play.Castle.castleHealth);
    }
}
