/*
 * Checks the card hand through the Play helpers: how often cards are dealt and where they sit on
 * an arc, the per-type bags that draw card values, which type a new card takes, and picking cards
 * into the spell by number key, hotkey and click. Tests that need a fixed hand deal first, then
 * overwrite each card's cardType and myCardTypeIndex before acting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CardTests
{
    /// <summary>
    /// Finds the named child of the card and returns its renderer; a missing child makes Find
    /// return null and the GetComponent call throw.
    /// </summary>
    private static SpriteRenderer Part(Card card, string part)
    {
        return card.transform.Find(part).GetComponent<SpriteRenderer>();
    }

    [Fact]
    public void DealsACardEvery2sUpToSixOnTheArcWithNumberAndLetter()
    {
        Play.Game();
        Assert.Single(Play.Cards.cards);
        // One card is in hand at the start and one more after 2 s; the further 12 s would make
        // eight at that rate, so six shows the cap.
        Play.Do("wait 2");
        Assert.Equal(2, Play.Cards.cards.Count);
        Play.Do("wait 12");
        Assert.Equal(6, Play.Cards.cards.Count);
        for (int i = 0; i < 6; i++)
        {
            Card card = Play.Cards.cards[i];
            // Cards spread 1.5 apart, centred on 0: index 0 sits at x = -3.75 and index 5 at 3.75.
            float x = (i - 2.5f) * 1.5f;
            // The sine peaks where x + 4.5 = 4.5, so the arc's top is at x = 0, y = 0.5 - 4.2 =
            // -3.7; index 0 gives sin(0.75π/9) ≈ 0.259 and y ≈ -4.07.
            float y = 0.5f * Mathf.Sin(Mathf.PI / 9 * (x + 4.5f)) - 4.2f;
            // The card's depth keeps it a little off its target, as Slerp pulls it toward z = 0.
            Assert.True(Vector3.Distance(card.transform.position, new Vector3(x, y, -i / 5f)) < 0.1f, card.name);
            Assert.Equal("Numbers_" + (i + 1), Part(card, "Number").sprite.name);
            // The letter comes from a 12-character table at cardType * 4 + myCardTypeIndex, four
            // letters per type, so a card of type value 1 and index 2 reads position 6.
            Assert.Equal("Letters_" + "FRAVCBWESGTD"[(int)card.cardType * 4 + card.myCardTypeIndex], Part(card, "Letter").sprite.name);
        }
    }

    [Fact]
    public void EachTypesBagGivesAllFourValuesBeforeRepeatsAndAnyMayComeFirst()
    {
        // Play.Boot seeds Unity's random generator with 7, so the 40 rounds draw the same sequence
        // on every run.
        Play.Boot(1);
        foreach (CardType type in new[] { CardType.Element, CardType.Shape, CardType.Cast })
        {
            HashSet<int> firsts = new HashSet<int>();
            for (int round = 0; round < 40; round++)
            {
                int[] drawn = Enumerable.Range(0, 4).Select(i => Play.Cards.requestCardType(type)).ToArray();
                // Each group of four draws must be a permutation of 0 to 3, in any order.
                Assert.Equal(new[] { 0, 1, 2, 3 }, drawn.OrderBy(v => v));
                firsts.Add(drawn[0]);
            }
            // Across the 40 rounds, value 0 must have come first at least once.
            Assert.Contains(0, firsts);
        }
    }

    [Fact]
    public void ANewCardTakesShapeOrCastWhenTheyTieLowest()
    {
        Play.Game();
        Play.Deal(3);
        CardType[] hand = { CardType.Element, CardType.Shape, CardType.Cast };
        for (int i = 0; i < 3; i++)
        {
            // One card of each type, so all three types have the same count in the hand.
            Play.Cards.cards[i].cardType = hand[i];
        }
        HashSet<CardType> dealt = new HashSet<CardType>();
        for (int round = 0; round < 12; round++)
        {
            Play.Deal(4);
            Card card = Play.Cards.cards[3];
            dealt.Add(card.cardType);
            // Removing the fourth card from the list as well as destroying it brings the count
            // back to three, so the next Deal(4) waits for a new card instead of returning at
            // once.
            Play.Cards.cards.Remove(card);
            Object.Destroy(card.gameObject);
        }
        // Over the 12 deals only Shape and Cast may appear, and both must; the expected array is
        // in enum order to match OrderBy.
        Assert.Equal(new[] { CardType.Shape, CardType.Cast }, dealt.OrderBy(t => t));
    }

    [Fact]
    public void PickingByNumberHotkeyAndClickFillsTheSpellAndRefusesATakenType()
    {
        Play.Game();
        Play.Deal(4);
        (CardType type, int index)[] hand = { (CardType.Element, 0), (CardType.Shape, 0), (CardType.Cast, 1), (CardType.Element, 1) };
        for (int i = 0; i < hand.Length; i++)
        {
            Play.Cards.cards[i].cardType = hand[i].type;
            Play.Cards.cards[i].myCardTypeIndex = hand[i].index;
        }
        // The second element card; once Fire holds the element slot it should be grayed and stay
        // in the hand.
        Card water = Play.Cards.cards[3];
        Spell spell = Play.Spells.spellObject.spell;

        Play.Do("key Alpha1");
        Assert.IsType<Fire>(spell.element);
        Assert.Equal("Element_0", GameObject.Find("Element").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("ElementWords_0", GameObject.Find("Element").transform.Find("Icon").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Color.gray, water.GetComponent<SpriteRenderer>().color);

        Play.Do("key C");
        Assert.IsType<Circle>(spell.shape);
        Assert.Equal("Shape_0", GameObject.Find("Shape").GetComponent<SpriteRenderer>().sprite.name);

        Card lingering = Play.Cards.cards.Find(c => c.cardType == CardType.Cast);
        // Hovering over the cast card shows the zoom copy with the same sprite and hides the
        // card's own renderer.
        Play.Do("mouse " + lingering.transform.position.x + " " + lingering.transform.position.y);
        GameObject zoom = Play.Cards.zoomCard;
        Assert.True(zoom.activeSelf);
        Assert.Equal(lingering.GetComponent<SpriteRenderer>().sprite, zoom.GetComponent<SpriteRenderer>().sprite);
        Assert.False(lingering.GetComponent<SpriteRenderer>().enabled);
        Play.Do("click");
        Assert.IsType<Lingering>(spell.cast);
        Assert.Equal("Cast_1", GameObject.Find("Cast").GetComponent<SpriteRenderer>().sprite.name);

        // Moving off the cards and pressing 1 again must leave Fire in place and the water card
        // unused.
        Play.Do("mouse 0 0", "key Alpha1");
        Assert.IsType<Fire>(spell.element);
        Assert.Contains(water, Play.Cards.cards);
    }
}
