/*
 * Holds the player's hand of cards. It collects the starting cards from its children and adds a
 * new card from cardPrefab on a timer, up to maxCards. The player picks a card by clicking it, by
 * pressing its slot number key, or by pressing a letter hotkey. Every pick goes through
 * SelectCard, which puts an Element, Shape or Cast on the SpellManager's current spell, and the
 * card is removed only if that succeeds. Every path indexes the shared cards list by slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardManager : Singleton<CardManager>
{
    public GameObject cardPrefab;
    public List<Card> cards;
    /// <summary>
    /// Seconds between automatic additions. nextCardTimer starts equal to it, so the first unpaused
    /// Update adds a card at once.
    /// </summary>
    public float nextCardTime = 2;
    public float nextCardTimer = 2;
    /// <summary>
    /// AddCard does nothing at or above this cap. The number-key loop indexes numKeys by slot, so
    /// the cap must stay at or below its eight keys.
    /// </summary>
    public int maxCards = 6;
    public float spacing = 1f;
    public float amplitude = 5f;
    public float leftBound = -2f;
    public float rightBound = 2f;
    public Sprite[] letterSprites;
    public Sprite[] numberSprites;
    public GameObject zoomCard;
    private KeyCode[] numKeys = new KeyCode[] 
    { 
        KeyCode.Alpha1,
        KeyCode.Alpha2,
        KeyCode.Alpha3,
        KeyCode.Alpha4,
        KeyCode.Alpha5,
        KeyCode.Alpha6,
        KeyCode.Alpha7,
        KeyCode.Alpha8
    };
    /// <summary>
    /// Filled in Awake with two-digit codes. The tens digit minus one gives the card type and the
    /// ones digit gives the index within that type.
    /// </summary>
    private Dictionary<KeyCode, int> hotkeys = new Dictionary<KeyCode, int>();
    public LayerMask cardMask;
    public float yOffset;
    /// <summary>
    /// Per-type draw bags for requestCardType, each holding what is left of a shuffled run of 0 to
    /// 3.
    /// </summary>
    private List<int> elementBag = new List<int>();
    private List<int> shapeBag = new List<int>();
    private List<int> castBag = new List<int>();
    public int GetCountOfCardType(CardType type)
    {
        int count = 0;
        foreach (Card c in cards)
        {
            if(c.cardType == type)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Each call builds a new Shape from the enum's integer value and the current spellObject.
    /// COUNT or any unlisted value logs an error and returns null, and SelectCard stores that null
    /// on the spell as it is.
    /// </summary>
    public Shape GetShapeFromType(ShapeEnum shape)
    {
        switch (shape)
        {
            case ShapeEnum.Circle:
                return new Circle((int)shape, Singleton<SpellManager>.instance.spellObject);
            case ShapeEnum.Beam:
                return new Beam((int)shape, Singleton<SpellManager>.instance.spellObject);
            case ShapeEnum.Wall:
                return new Wall((int)shape, Singleton<SpellManager>.instance.spellObject);
            case ShapeEnum.Point:
                return new Point((int)shape, Singleton<SpellManager>.instance.spellObject);            
            case ShapeEnum.COUNT:
                Debug.LogError("GetShapeFromType was given COUNT shape enum");
                break;

            default:
                Debug.LogError("GetShapeFromType was given null shape enum");
                break;
        }
        return null;
    }
    /// <summary>
    /// Follows the same pattern for casts, with no spell object. COUNT or an unknown value logs and
    /// returns null.
    /// </summary>
    public Cast GetCastFromType(CastEnum cast)
    {
        switch (cast)
        {
            case CastEnum.Instant:
                return new Instant((int)cast);
            case CastEnum.Lingering:
                return new Lingering((int)cast);
            case CastEnum.Trap:
                return new Trap((int)cast);
            case CastEnum.Charged:
                return new Charged((int)cast);
            case CastEnum.COUNT:
                Debug.LogError("GetCastFromType was given COUNT shape enum");
                break;

            default:
                Debug.LogError("GetCastFromType was given null shape enum");
                break;
        }
        return null;
    }
    public Element GetElementFromType(ElementEnum element)
    {
        switch (element)
        {
            case ElementEnum.Fire:
                return new Fire((int)element);
            case ElementEnum.Water:
                return new Water((int)element);
            case ElementEnum.Lightning:
                return new Lightning((int)element);
            case ElementEnum.Acid:
                return new Acid((int)element);
            case ElementEnum.COUNT:
                Debug.LogError("GetElementFromType was given COUNT shape enum");
                break;

            default:
                Debug.LogError("GetElementFromType was given null shape enum");
                break;
        }
        return null;
    }
    /// <summary>
    /// Each card needs children named Icon, Number and Letter that carry SpriteRenderers.
    /// Transform.Find returns null for a missing child, and the chained GetComponent then throws.
    /// </summary>
    public void ColorCardsOfType(CardType _cardType, Color color)
    {
        for(int i = 0; i < cards.Count; i++)
        {
            if(cards[i].cardType == _cardType)
            {
                cards[i].GetComponent<SpriteRenderer>().color = color;
                cards[i].transform.Find("Icon").GetComponent<SpriteRenderer>().color = color;
                cards[i].transform.Find("Number").GetComponent<SpriteRenderer>().color = color;
                cards[i].transform.Find("Letter").GetComponent<SpriteRenderer>().color = color;
            }
        }
    }
    /// <summary>
    /// Tints every card in the list, whatever its type.
    /// </summary>
    public void ColorAllCardsOfType(Color color)
    {
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].GetComponent<SpriteRenderer>().color = color;
            cards[i].transform.Find("Icon").GetComponent<SpriteRenderer>().color = color;
            cards[i].transform.Find("Number").GetComponent<SpriteRenderer>().color = color;
            cards[i].transform.Find("Letter").GetComponent<SpriteRenderer>().color = color;
        }
    }
    /// <summary>
    /// Returns false and leaves the card in the hand when SpellManager reports that component type
    /// already taken. On success it stores the new component on the spell and grays every card of
    /// that type. Callers remove the card only when this returns true.
    /// </summary>
    private bool SelectCard(int i)
    {
        Card tempCard = cards[i];
        if (Singleton<SpellManager>.instance.IsSpellComponentTaken(tempCard.cardType))
        {
            Debug.Log("Spell of this type is already placed");
            return false;
        }
        Debug.Log((CardType)tempCard.myCardTypeIndex);
        switch (tempCard.cardType)
        {
            case CardType.Element:
                Singleton<SpellManager>.instance.spellObject.spell.element = GetElementFromType((ElementEnum)tempCard.myCardTypeIndex);
                ColorCardsOfType(CardType.Element, Color.gray);
                return true;
            case CardType.Shape:
                Singleton<SpellManager>.instance.spellObject.spell.shape = GetShapeFromType((ShapeEnum)tempCard.myCardTypeIndex);
                ColorCardsOfType(CardType.Shape, Color.gray);
                return true;
            case CardType.Cast:
                Singleton<SpellManager>.instance.spellObject.spell.cast = GetCastFromType((CastEnum)tempCard.myCardTypeIndex);
                ColorCardsOfType(CardType.Cast, Color.gray);
                return true;
            default:
                Debug.LogError("Was given null in Select on a card");
                return false;
        }
    }
    /// <summary>
    /// The reference is kept so the right object is destroyed after the list removal. Every later
    /// card then shifts down one slot, along with its number key.
    /// </summary>
    private void RemoveCard(int i)
    {
        Card tempCard = cards[i];
        cards.Remove(cards[i]);
        Destroy(tempCard.gameObject);
    }
    /// <summary>
    /// The card is parented to this manager, where GetAllCardsInChildren looks, and is then moved
    /// to world position (0, -8, 0).
    /// </summary>
    private void AddCard()
    {
        if(cards.Count >= maxCards)
        {
            return;
        }
        GameObject tempCard = Instantiate(cardPrefab, Vector3.zero, transform.rotation, transform);
        tempCard.transform.position = new Vector3(0, -8, 0);
        cards.Add(tempCard.GetComponent<Card>());
    }
    /// <summary>
    /// Builds the list in hierarchy order, so child 0 becomes slot 0. A child without a Card leaves
    /// a null entry.
    /// </summary>
    private void GetAllCardsInChildren()
    {
        cards.Clear();
        for(int i = 0; i < transform.childCount; i++)
        {
            cards.Add(transform.GetChild(i).GetComponent<Card>());
        }
    }
    /// <summary>
    /// Draws the next index for ct and refills an empty bag with a new shuffle, so each of 0 to 3
    /// appears once per four draws. A bag shuffled to 2, 0, 3, 1 returns 2, then 0, 3 and 1. An
    /// unmatched type returns -1 and leaves every bag untouched.
    /// </summary>
    public int requestCardType(CardType ct)
    {
        int number = -1;
        switch (ct)
        {
            case CardType.Element:
                if(elementBag.Count <= 0)
                {
                    restockList(elementBag);
                }
                number = elementBag[0];
                elementBag.RemoveAt(0);
                break;
            case CardType.Cast:
                if (castBag.Count <= 0)
                {
                    restockList(castBag);
                }
                number = castBag[0];
                castBag.RemoveAt(0);
                break;
            case CardType.Shape:
                if (shapeBag.Count <= 0)
                {
                    restockList(shapeBag);
                }
                number = shapeBag[0];
                shapeBag.RemoveAt(0);
                break;
        }
        return number;
    }
    /// <summary>
    /// Adds 0 to 3 and does a Fisher-Yates shuffle. Range(0, n + 1) with ints includes n, so an
    /// item may stay in its own slot.
    /// </summary>
    private void restockList(List<int> list)
    {
        // Both callers refill only an empty bag, so after these adds the list holds exactly these
        // four values.
        list.Add(0);
        list.Add(1);
        list.Add(2);
        list.Add(3);
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = Random.Range(0, n + 1);
            int temp = list[k];
            list[k] = list[n];
            list[n] = temp;
        }
    }
    /// <summary>
    /// Runs the base class's Awake first, then binds the hotkeys and collects the cards already
    /// placed. Dictionary.Add throws on a repeated key, so each key can be bound only once.
    /// </summary>
    void Awake()
    {
        base.Awake();
        // Add hotkeys
        // Fire
        hotkeys.Add(KeyCode.F, 10);
        // Water
        hotkeys.Add(KeyCode.R, 11);
        // Lightning
        hotkeys.Add(KeyCode.A, 12);
        // Acid
        hotkeys.Add(KeyCode.V, 13);
        // Circle
        hotkeys.Add(KeyCode.C, 20);
        // Beam
        hotkeys.Add(KeyCode.B, 21);
        // Wall
        hotkeys.Add(KeyCode.W, 22);
        // Point
        hotkeys.Add(KeyCode.E, 23);
        // Instant
        hotkeys.Add(KeyCode.S, 30);
        // Lingering
        hotkeys.Add(KeyCode.G, 31);
        // Trap
        hotkeys.Add(KeyCode.T, 32);
        // Charged
        hotkeys.Add(KeyCode.D, 33);
        GetAllCardsInChildren();
        cardMask = LayerMask.GetMask("Cards");
    }
    private void UpdateZoomCard()
    {
        // Get mouse position
        Vector3 cursorScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
        // Cast a small circle at the cursor
        RaycastHit2D hit = Physics2D.CircleCast(Camera.main.ScreenToWorldPoint(cursorScreenPos), 0.05f, Vector3.forward, 0, cardMask);
        // No hit, do not display zoom card
        if (hit.collider == null)
        {
            // The cursor is over no card, so the preview is hidden.
            zoomCard.SetActive(false);
            return;
        }
        // Get card components
        if (hit.collider.tag == "Card")
        {
            // Display it above by 1.5 units on its up vector
            GameObject card = hit.collider.gameObject;
            // The offset uses zoomCard's up vector before the next line copies the card's
            // rotation. The sprite and color copies make the preview match the card, including any
            // gray tint.
            zoomCard.transform.position = card.transform.position + (zoomCard.transform.up * 1.5f);
            zoomCard.transform.rotation = card.transform.rotation;
            zoomCard.GetComponent<SpriteRenderer>().sprite = card.GetComponent<SpriteRenderer>().sprite;
            zoomCard.GetComponent<SpriteRenderer>().color = card.GetComponent<SpriteRenderer>().color;
            zoomCard.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite = card.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite;
            zoomCard.transform.Find("Icon").GetComponent<SpriteRenderer>().color = card.transform.Find("Icon").GetComponent<SpriteRenderer>().color;
            zoomCard.transform.Find("Number").GetComponent<SpriteRenderer>().sprite = card.transform.Find("Number").GetComponent<SpriteRenderer>().sprite;
            zoomCard.transform.Find("Number").GetComponent<SpriteRenderer>().color = card.transform.Find("Number").GetComponent<SpriteRenderer>().color;
            zoomCard.transform.Find("Letter").GetComponent<SpriteRenderer>().sprite = card.transform.Find("Letter").GetComponent<SpriteRenderer>().sprite;
            zoomCard.transform.Find("Letter").GetComponent<SpriteRenderer>().color = card.transform.Find("Letter").GetComponent<SpriteRenderer>().color;
            // Get rid of card's renderers
            card.GetComponent<SpriteRenderer>().enabled = false;
            card.transform.Find("Icon").GetComponent<SpriteRenderer>().enabled = false;
            card.transform.Find("Number").GetComponent<SpriteRenderer>().enabled = false;
            card.transform.Find("Letter").GetComponent<SpriteRenderer>().enabled = false;
            // Set zoomed card on display
            zoomCard.SetActive(true);
            // Possibly select on click
            if (Input.GetMouseButtonDown(0))
            {
                if (!Singleton<GameController>.instance.paused)
                {
                    // The card's own cardIndex is used as its slot in cards, so the two must agree
                    // for a click to pick this card.
                    if (SelectCard(card.GetComponent<Card>().cardIndex))
                    {
                        RemoveCard(card.GetComponent<Card>().cardIndex);
                    }
                }
            }
        }
    }
    void Update()
    {
        // Runs before the pause check, so hovering still previews during a pause. Clicks inside it
        // are checked against paused separately.
        UpdateZoomCard();
        if (Singleton<GameController>.instance.paused)
        {
            return;
        }
        // Add cards if needed
        nextCardTimer += Time.deltaTime;
        // Resetting to 0 drops any overshoot: with nextCardTime 2, a frame that reaches 2.03
        // starts the next wait from 0. The timer also resets when a full hand makes AddCard do
        // nothing.
        if(nextCardTimer >= nextCardTime)
        {
            nextCardTimer = 0;
            AddCard();
        }
        if(cards.Count < 1)
        {
            return;
        }
        // Check for number keys pressed to select card
        for (int i = 0; i < cards.Count; i++)
        {
            if (Input.GetKeyDown(numKeys[i]))
            {
                Debug.Log("Pressed: " + numKeys[i].ToString());
                if (SelectCard(i))
                {
                    // This path adds no replacement card, unlike the hotkey path below.
                    RemoveCard(i);
                }
            }
        }
        // A pressed letter key picks the first card in slot order whose type and index both match.
        foreach (KeyCode keyCode in hotkeys.Keys)
        {
            if (Input.GetKeyDown(keyCode))
            {
                Debug.Log("Pressed: " + keyCode.ToString());
                // Determine card type
                int hotkeyValue = hotkeys[keyCode];
                // For example value 31 gives 31 / 10 - 1 = 2 as the type and 31 % 10 = 1 as the
                // index within it.
                CardType hotkeyCardType = (CardType)((hotkeyValue / 10) - 1);
                hotkeyValue = hotkeyValue % 10;
                // Attempt to select card
                for(int i = 0; i < cards.Count; i++)
                {
                    if(hotkeyCardType == cards[i].cardType)
                    {
                        if(hotkeyValue == cards[i].myCardTypeIndex)
                        {
                            if (SelectCard(i))
                            {
                                RemoveCard(i);
                                // The card is replaced at once, subject to maxCards. The break
                                // means one key press selects at most one card.
                                AddCard();
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
