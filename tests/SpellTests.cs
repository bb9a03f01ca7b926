/*
 * Checks building spells from cards and casting them: how the cursor follows the mouse for each
 * shape, clearing with a right click, the damage timing of each cast type, each shape's reach, and
 * spawning a spell without cards. Play.Pick rigs the first cards and presses 1 once per card, each
 * press taking the current first card; Play.Cast then moves the mouse to the target and clicks.
 */
using UnityEngine;
using Xunit;

public class SpellTests
{
    [Fact]
    public void ACompleteSpellFollowsTheMouseAndAClickCastsItThere()
    {
        Play.Game();
        Play.Pick((CardType.Element, (int)ElementEnum.Fire), (CardType.Shape, (int)ShapeEnum.Circle), (CardType.Cast, (int)CastEnum.Lingering));
        GameObject cursor = Play.Spells.shapeCursor;
        Play.Do("mouse 1 2");
        Assert.True(cursor.activeSelf);
        Assert.Equal(new Vector3(1, 2, 0), cursor.transform.position);
        Assert.Equal("Cursor_0", cursor.GetComponent<SpriteRenderer>().sprite.name);
        Play.Do("click");
        // Casting renames the cursor as cast, shape and element and leaves it where it was, while
        // a fresh, inactive cursor takes its place and the spell slots empty.
        Assert.Equal("Spell: Lingering Circle Fire", cursor.name);
        Assert.True(cursor.GetComponent<SpellObject>().spellActivated);
        Assert.Equal(new Vector3(1, 2, 0), cursor.transform.position);
        Assert.NotSame(cursor, Play.Spells.shapeCursor);
        Assert.False(Play.Spells.shapeCursor.activeSelf);
        Assert.Null(Play.Spells.spellObject.spell.element);
        Assert.Equal("Default_0", GameObject.Find("Element").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Theory]
    [InlineData(ShapeEnum.Beam, 1, 0)]
    [InlineData(ShapeEnum.Wall, 0, 2)]
    public void BeamFollowsOnlyAcrossAndWallOnlyUpAndDown(ShapeEnum shape, float x, float y)
    {
        Play.Game();
        Play.Pick((CardType.Element, 0), (CardType.Shape, (int)shape), (CardType.Cast, 0));
        Play.Do("mouse 1 2");
        // From a mouse at (1, 2), Beam keeps only x and Wall keeps only y.
        Assert.Equal(new Vector3(x, y, 0), Play.Spells.shapeCursor.transform.position);
    }

    [Fact]
    public void ARightClickClearsAPartialSpellAndItsDisplay()
    {
        Play.Game();
        Play.Pick((CardType.Element, (int)ElementEnum.Water), (CardType.Shape, (int)ShapeEnum.Beam));
        Play.Do("rclick");
        Spell spell = Play.Spells.spellObject.spell;
        Assert.Null(spell.element);
        Assert.Null(spell.shape);
        Assert.Equal("Default_0", GameObject.Find("Element").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(GameObject.Find("Shape").transform.Find("Icon").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("Default_1", GameObject.Find("Shape").GetComponent<SpriteRenderer>().sprite.name);
        // No card stays grayed once the partial spell is cleared, and a new element can then be
        // picked.
        Assert.All(Play.Cards.cards, card => Assert.Equal(Color.white, card.GetComponent<SpriteRenderer>().color));
        Play.Pick((CardType.Element, (int)ElementEnum.Acid));
        Assert.IsType<Acid>(Play.Spells.spellObject.spell.element);
    }

    [Fact]
    public void InstantHitsTwiceAndEnds()
    {
        Play.Game();
        Flesh flesh = Play.Place<Flesh>(2, 1);
        SpellObject spell = Play.Cast(ElementEnum.Lightning, ShapeEnum.Circle, CastEnum.Instant, 2, 1);
        Play.Do("wait 1");
        // Lightning takes 1 off Flesh per hit, so two hits leave 8.
        Assert.Equal(8, flesh.health);
        Assert.True(spell.setForDestroy);
        Play.Do("wait 5");
        // Unity's == treats the destroyed spell as null.
        Assert.True(spell == null);
    }

    [Fact]
    public void LingeringHitsEveryHalfSecondAtHalfDamageFor8s()
    {
        Play.Game();
        Flesh flesh = Play.Place<Flesh>(2, 1);
        flesh.health = 100;
        SpellObject spell = Play.Cast(ElementEnum.Lightning, ShapeEnum.Circle, CastEnum.Lingering, 2, 1);
        Assert.Equal(0.5f, spell.spell.damage);
        Play.Do("wait 1.1");
        // Two ticks of 0.5 in 1.1 s.
        Assert.Equal(99, flesh.health);
        // 16 or 17 ticks, as 8 s of frames falls on a tick or not.
        Play.Do("wait 7.5");
        // At 8.6 s, 16 ticks leave 92 and 17 leave 91.5, so the range allows both.
        Assert.InRange(flesh.health, 91.4f, 92.1f);
        Assert.True(spell.setForDestroy);
    }

    [Fact]
    public void ASpellCastAfterALingeringStartsFromItsOwnDamage()
    {
        Play.Game();
        Flesh flesh = Play.Place<Flesh>(2, 1);
        Play.Cast(ElementEnum.Lightning, ShapeEnum.Circle, CastEnum.Lingering, -6, 1);
        SpellObject spell = Play.Cast(ElementEnum.Lightning, ShapeEnum.Circle, CastEnum.Instant, 2, 1);
        // The lingering's halved damage must not carry into the next spell: this instant starts at
        // 1, and its two hits leave 8.
        Assert.Equal(1, spell.spell.damage);
        Play.Do("wait 1");
        Assert.Equal(8, flesh.health);
    }

    [Fact]
    public void TrapWaitsForAnEnemyWhileItsDamageGrowsTo3Times()
    {
        Play.Game();
        SpellObject spell = Play.Cast(ElementEnum.Lightning, ShapeEnum.Point, CastEnum.Trap, 2, 1);
        // Every value carries a 1.5 factor: 0.75 at the cast, 1.5 after 1 s, and 3 by 5 s, with
        // 0.02 of margin.
        Assert.Equal(0.75f * 1.5f, spell.spell.damage, 3);
        string output = Play.Output("wait 1");
        Assert.DoesNotContain("Exception", output);
        Assert.Equal(1.5f * 1.5f, spell.spell.damage, 1);
        Play.Do("wait 4");
        Assert.InRange(spell.spell.damage, 3 * 1.5f, 3.02f * 1.5f);
        // With no enemy yet, the trap has not gone off.
        Assert.False(spell.spell.cast.finished);
        Flesh flesh = Play.Place<Flesh>(2, 1);
        Play.Do("wait 0.1");
        Assert.True(spell.spell.cast.finished);
        // Its grown damage lands in full on the enemy that steps on it.
        Assert.Equal(10 - spell.spell.damage, flesh.health, 3);
    }

    [Fact]
    public void ChargedGrowsFor2sThenHitsOnceAtOneAndAHalf()
    {
        Play.Game();
        Flesh flesh = Play.Place<Flesh>(2, 1);
        SpellObject spell = Play.Cast(ElementEnum.Lightning, ShapeEnum.Circle, CastEnum.Charged, 2, 1);
        Play.Do("wait 1");
        Assert.Equal(10, flesh.health);
        // Halfway through the charge, the first child's scale is about 2.
        Assert.InRange(spell.transform.GetChild(0).localScale.x, 1.9f, 2.1f);
        Play.Do("wait 1.1");
        // One hit of 1.5 at about 2 s.
        Assert.Equal(8.5f, flesh.health);
        Assert.True(spell.setForDestroy);
    }

    /// <summary>
    /// Enemies at these offsets from the spell: which ones each shape reaches.
    /// </summary>
    [Theory]
    [InlineData(ShapeEnum.Circle, "1 0|0 -1.05|1.5 0|0 1.2", "1,1,0,0")]
    [InlineData(ShapeEnum.Beam, "0 3|0.3 -3|0.6 0", "1,1,0")]
    [InlineData(ShapeEnum.Wall, "4 0|-6 0.3|0 0.6", "1,1,0")]
    [InlineData(ShapeEnum.Point, "0.1 0|0.2 0|0.5 0", "1,0,0")]
    public void EachShapeReachesTheEnemiesInItsArea(ShapeEnum shape, string offsets, string hits)
    {
        Play.Game();
        string[] places = offsets.Split('|');
        // Each offset is "dx dy" from the cast point (0, 1), and every placed enemy stands still.
        Flesh[] enemies = System.Array.ConvertAll(places, p => Play.Place<Flesh>(float.Parse(p.Split(' ')[0]), 1 + float.Parse(p.Split(' ')[1])));
        Play.Cast(ElementEnum.Lightning, shape, CastEnum.Instant, 0, 1);
        Play.Do("wait 0.1");
        // Point leaves a hit enemy at 7, the other shapes leave 8.
        float hit = shape == ShapeEnum.Point ? 7 : 8;
        // Marks 1 for a hit and 0 for an untouched enemy, or writes the health itself so an
        // unexpected value shows in the failure.
        Assert.Equal(hits.Split(','), System.Array.ConvertAll(enemies, e => e.health == hit ? "1" : e.health == 10 ? "0" : e.health.ToString()));
    }

    [Fact]
    public void SpawnNewSpellCastsAWorkingSpellWhereItIsGiven()
    {
        Play.Game();
        Flesh flesh = Play.Place<Flesh>(3, 1);
        // Cast straight from the manager, with no cards picked.
        Play.Spells.SpawnNewSpell(ElementEnum.Lightning, ShapeEnum.Circle, CastEnum.Instant, new Vector3(3, 1, 0));
        Play.Do("wait 0.1");
        Assert.NotNull(GameObject.Find("Spell: Instant Circle Lightning"));
        Assert.Equal(8, flesh.health);
    }
}
