/*
 * Drives one card in the hand. On Start it picks a card type that keeps Element, Shape and Cast
 * counts balanced, reserves a variant through CardManager and loads its sprites. Every frame it
 * eases toward a slot on a half-sine arc, tilts by its x position, turns its renderers back on
 * when the pointer is off it, and takes its slot number from its sibling order. Layout values and
 * sprite tables come from the CardManager and SpellManager singletons.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
[System.Serializable]
public class Card : MonoBehaviour
{
    public CardType cardType;  //0 = element, 1 = Shape, 2 = Cast
    /// <summary>
    /// Variant of the chosen type, returned by CardManager.requestCardType; it indexes the per-type
    /// sprite arrays in Start.
    /// </summary>
    public int myCardTypeIndex;
    public int cardIndex;        //0 = Value of 1, 1 = Value of 2, 2 = Value of 3

    /// <summary>
    /// Fraction per second used to slerp toward the target slot.
    /// </summary>
    public float moveSpeed = 0.1f;


    void UpdateIndexPosition()
    {
        CardManager cardManager = Singleton<CardManager>.instance;

        //Caculate new Position

        float newX = transform.position.x;
        // Uses a centred layout when the hand's total spacing fits inside the bounds; otherwise
        // the cards are squeezed to span exactly leftBound to rightBound.
        if ((cardManager.cards.Count - 1) * cardManager.spacing < (cardManager.rightBound - cardManager.leftBound))  //if cards fit within bounds
        {
            if (cardManager.cards.Count % 2 == 1)     //Odd number of cards on screen
            {
                // An odd count centres the middle card on x = 0: with 3 cards and spacing 1,
                // indices 0, 1, 2 give x = -1, 0, 1, and a single card lands at 0.
                newX = (cardIndex - (cardManager.cards.Count / 2)) * cardManager.spacing;
            }
            else //Even number of cards
            {
                // An even count shifts by half a step so the middle pair straddles 0: with 4
                // cards, (i - 2 + 0.5) gives -1.5, -0.5, 0.5 and 1.5 times spacing.
                newX = (cardIndex - (cardManager.cards.Count / 2) + 0.5f) * cardManager.spacing;          //add an offset to get middle position
            }
        }
        else
        {
            // Squeezed spacing divides the bound width by the gaps between cards: width 6 with 4
            // cards gives 2, placing cards at leftBound + 0, 2, 4 and 6.
            float spacing = (cardManager.rightBound - cardManager.leftBound) / (cardManager.cards.Count - 1);

            newX = cardManager.leftBound + (spacing * cardIndex);
        }

        //Calculate Y position with half a sin wave
        float newY = cardManager.amplitude * Mathf.Sin((Mathf.PI / (cardManager.rightBound - cardManager.leftBound)) * (newX - cardManager.leftBound)) + cardManager.yOffset; // A * sin((pi / (|a| + |b|)) * x + 0) + C, where A is amplitude, x is the X position, and c is Yoffset


        // newY traces half a sine over the bound width: it is 0 at both bounds and amplitude at
        // their midpoint, plus yOffset, so cards rise toward the centre.
        Vector3 newPos = new Vector3(newX, newY, 0);

        transform.position = Vector3.Slerp(transform.position, newPos, moveSpeed * Time.deltaTime);  //Lerp card to target
        // Depth is set directly rather than eased: later siblings get a more negative z (index 5
        // gives -1), which separates overlapping cards.
        transform.position = new Vector3(transform.position.x, transform.position.y, -cardIndex / 5f);
    }

    /// <summary>
    /// The z angle is -x * 2 * amplitude degrees, so with amplitude 0.5 a card at x = 2 rotates -2
    /// degrees and one at x = -2 rotates +2.
    /// </summary>
    void UpdateIndexRotation()
    {
        //calculate y value of rotation
        Vector3 newRot = new Vector3(0, 0, (transform.position.x * (Singleton<CardManager>.instance.amplitude * 2f) * -1f));

        transform.eulerAngles = newRot;
    }

    /// <summary>
    /// The slot index comes from sibling order each frame, so numberSprites needs an entry for
    /// every possible index; the GameObject is renamed to match.
    /// </summary>
    void UpdateIndex(int i)
    {
        cardIndex = i;
        transform.Find("Number").GetComponent<SpriteRenderer>().sprite = Singleton<CardManager>.instance.numberSprites[cardIndex];
        this.name = "Card + " + cardIndex.ToString();
    }

    /// <summary>
    /// A type with no cards wins first, checked in the order Element, Shape, Cast. Otherwise a type
    /// strictly below both others wins, and otherwise one of the tied lowest types. Example:
    /// Element 2, Shape 1, Cast 1 falls through to the eNum &gt; cNum branch and picks Shape or
    /// Cast at random.
    /// </summary>
    void SetTypes()
    {
        if (Singleton<CardManager>.instance.GetCountOfCardType(CardType.Element) <= 0)
        {
            cardType = CardType.Element;
        }
        else if (Singleton<CardManager>.instance.GetCountOfCardType(CardType.Shape) <= 0)
        {
            cardType = CardType.Shape;
        }
        else if (Singleton<CardManager>.instance.GetCountOfCardType(CardType.Cast) <= 0)
        {
            cardType = CardType.Cast;
        }
        else
        {
            int sNum = Singleton<CardManager>.instance.GetCountOfCardType(CardType.Shape),
                cNum = Singleton<CardManager>.instance.GetCountOfCardType(CardType.Cast),
                eNum = Singleton<CardManager>.instance.GetCountOfCardType(CardType.Element);

            if (sNum != cNum || sNum != eNum)
            { 
                if((eNum < sNum && eNum < cNum))
                {
                    Debug.Log("Shape & Cast: " + this.name);
                    cardType = CardType.Element;
                }
                else if((sNum < eNum && sNum < cNum))
                {
                    Debug.Log("Element & Cast: " + this.name);
                    cardType = CardType.Shape;
                }
                else if((cNum < eNum && cNum < sNum))
                {
                    Debug.Log("Shape & Element: " + this.name);
                    cardType = CardType.Cast;
                }
                else if(sNum > eNum)
                {
                    // Reached when Element and Cast tie below Shape.
                    cardType = Random.Range(0, 2) == 1 ? CardType.Cast : CardType.Element;  // chose Element or Cast;
                }
                else if(eNum > cNum)
                {
                    Debug.Log("Shape & Cast: " + this.name);
                    // Integer Random.Range excludes its max, so this yields Shape or Cast.
                    cardType = (CardType)Random.Range(1, 3);
                }
                else
                {
                    Debug.Log("Shape & Element: " + this.name);
                    // Reached when Element and Shape tie below Cast; this branch picks Element.
                    cardType = CardType.Element;
                }
            }
            else
            {
                // All three counts are equal, so any type is picked at random; the integer range
                // 0..3 excludes 3.
                cardType = (CardType)Random.Range(0, 3);
            }
        }

        // The index returned here drives every sprite lookup in Start.
        myCardTypeIndex = Singleton<CardManager>.instance.requestCardType(cardType);

        
    }

    private void Start()
    {

        // SetTypes must run first because the switch below reads cardType and myCardTypeIndex.
        SetTypes();
        SpriteRenderer m_sprite = GetComponent<SpriteRenderer>(),
            m_icon = transform.Find("Icon").GetComponent<SpriteRenderer>(),
            m_text = transform.Find("Letter").GetComponent<SpriteRenderer>();


        transform.Find("Number").GetComponent<SpriteRenderer>().sprite = Singleton<CardManager>.instance.numberSprites[cardIndex];
        switch (cardType)
        {
            case CardType.Element:
                m_sprite.sprite = Singleton<SpellManager>.instance.elementSprites[myCardTypeIndex];
                m_icon.sprite = Singleton<SpellManager>.instance.elementSpriteWords[myCardTypeIndex];
                m_text.sprite = Singleton<CardManager>.instance.letterSprites[myCardTypeIndex];
                break;

            case CardType.Shape:
                m_sprite.sprite = Singleton<SpellManager>.instance.shapeSprites[myCardTypeIndex];
                m_icon.sprite = Singleton<SpellManager>.instance.shapeSpriteWords[myCardTypeIndex];
                // letterSprites is read in blocks: Element letters start at 0, Shape letters at 4
                // and Cast letters at 8.
                m_text.sprite = Singleton<CardManager>.instance.letterSprites[myCardTypeIndex + 4];
                break;

            case CardType.Cast:
                m_sprite.sprite = Singleton<SpellManager>.instance.castSprites[myCardTypeIndex];
                m_icon.sprite = Singleton<SpellManager>.instance.castSpriteWords[myCardTypeIndex];
                m_text.sprite = Singleton<CardManager>.instance.letterSprites[myCardTypeIndex + 8];
                break;

            default:
                Debug.LogError("Something is wrong in CARD!");
                break;
        }

        // Recolours every card of this type, not just this one: gray while SpellManager reports
        // that component slot as taken.
        if (Singleton<SpellManager>.instance.IsSpellComponentTaken(cardType))
        {
            Singleton<CardManager>.instance.ColorCardsOfType(cardType, Color.gray);
        }
        else
        {
            Singleton<CardManager>.instance.ColorCardsOfType(cardType, Color.white);
        }
    }


    /// <summary>
    /// Casts a tiny circle at the pointer's world position on the card layer; the z term puts the
    /// point on the z = 0 plane as seen from the main camera.
    /// </summary>
    void UpdateMouseTouching()
    {
        Vector3 mPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
        // When the topmost hit is another card or nothing, all four renderers are switched back
        // on; this method only ever enables them.
        if (Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(mPos), 0.05f, Vector3.forward, 0, Singleton<CardManager>.instance.cardMask).collider != this.GetComponent<Collider2D>())
        {
            GetComponent<SpriteRenderer>().enabled = true;
            transform.Find("Icon").GetComponent<SpriteRenderer>().enabled = true;
            transform.Find("Number").GetComponent<SpriteRenderer>().enabled = true;
            transform.Find("Letter").GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    void Update()
    {
        // Position and rotation use last frame's cardIndex, which UpdateIndex refreshes afterward.
        UpdateIndexPosition();
        UpdateIndexRotation();
        UpdateMouseTouching();
        UpdateIndex(this.transform.GetSiblingIndex());
    }

}
