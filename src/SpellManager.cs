/*
 * Builds and casts spells from the player's picks. The shared shapeCursor object holds the spell
 * under construction. Once element, shape and cast are all set, Update dims the cards, shows the
 * cursor with the shape's sprite and lets the shape aim it each frame. A left click casts: the
 * components initialise, the current object stays in the scene as the live spell, and a fresh
 * clone becomes the new cursor. A right click clears the picks by swapping in a clone, and
 * SpawnNewSpell builds a spell directly from enum values.
 */
using UnityEngine;

public class SpellManager : Singleton<SpellManager>
{
    public Color ShapeColor;
    public Color CastColor;
    public Color ElementColor;
    public GameObject[] particleEffectShapes;
    public Color[] particleEffectColors;
    public Sprite[] shapeSprites;
    public Sprite[] shapeSpriteWords;
    public Sprite[] elementSprites;
    public Sprite[] elementSpriteWords;
    public Sprite[] castSprites;
    public Sprite[] castSpriteWords;
    public Sprite[] defaultSprites;
    public GameObject shapeCursor;
    public SpellObject spellObject;
    public Sprite[] shapeCursorSprites;

    /// <summary>
    /// Reports whether the slot for a card type is filled; any value other than the three card
    /// types logs an error and returns false.
    /// </summary>
    public bool IsSpellComponentTaken(CardType type)
    {
        switch (type)
        {
            case CardType.Element:
                { return spellObject.spell.element != null; }

            case CardType.Shape:
                { return spellObject.spell.shape != null; }

            case CardType.Cast:
                { return spellObject.spell.cast != null; }

            default:
                { Debug.LogError("SpellManager IsNullSpellComponent ERROR"); return false; }
        }
    }

    private bool IsSpellCastable()
    {
        // Element, Shape, Cast
        if (spellObject.spell.element != null && spellObject.spell.shape != null && spellObject.spell.cast != null)
        {
            return true;
        }
        return false;
    }

    private void ClearSpell()
    {
        if (spellObject.spell.cast != null) spellObject.spell.cast.ClearDisplay();
        if (spellObject.spell.element != null) spellObject.spell.element.ClearDisplay();
        if (spellObject.spell.shape != null) spellObject.spell.shape.ClearDisplay();
        Singleton<CardManager>.instance.ColorAllCardsOfType(Color.white);

        // The cursor is replaced by a clone at the origin, and the old cursor object is destroyed.
        GameObject newSpellObject = Instantiate(shapeCursor, Vector3.zero, this.transform.rotation);
        spellObject = newSpellObject.GetComponent<SpellObject>();
        newSpellObject.name = "Spell: None None None";

        Destroy(shapeCursor);
        shapeCursor = newSpellObject;
        // The clone stays hidden until the next complete spell shows it.
        spellObject.spellActivated = false;
        shapeCursor.SetActive(false);
    }

    private void CastSpell()
    {
        spellObject.spell.cast.ClearDisplay();
        spellObject.spell.element.ClearDisplay();
        spellObject.spell.shape.ClearDisplay();
        Singleton<CardManager>.instance.ColorAllCardsOfType(Color.white);
        // Components initialise only after their displays are cleared, in cast, element, shape
        // order; Point's InitComponent scales the damage at this step.
        spellObject.spell.cast.InitComponent();
        spellObject.spell.element.InitComponent();
        spellObject.spell.shape.InitComponent();

        // From here on, the current object is the cast spell. It is named after its cast, shape
        // and element and is kept in the scene.
        spellObject.spellActivated = true;
        shapeCursor.name = "Spell: " + spellObject.spell.cast.spellName + " " + spellObject.spell.shape.spellName + " " + spellObject.spell.element.spellName;

        // The clone copies the activated object, so it gets a new Spell and is reset to inactive
        // below before becoming the cursor.
        GameObject newSpellObject = Instantiate(shapeCursor, Vector3.zero, this.transform.rotation);
        spellObject = newSpellObject.GetComponent<SpellObject>();
        spellObject.spell = new Spell();
        newSpellObject.name = "Spell: None None None";

        shapeCursor = newSpellObject;
        spellObject.spellActivated = false;
        shapeCursor.SetActive(false);
    }

    /// <summary>
    /// Spawns a fully built spell at a position without any cards. Its components come from
    /// CardManager lookups rather than from the player's picks, bound to the new spell.
    /// </summary>
    public void SpawnNewSpell(ElementEnum element, ShapeEnum shape, CastEnum cast, Vector3 position)
    {
        // Clones the current cursor SpellObject, then replaces its Spell so the clone does not
        // share components with the player's picks.
        SpellObject newSpell = Instantiate(spellObject, position, this.transform.rotation);
        newSpell.spell = new Spell();
        newSpell.spell.element = Singleton<CardManager>.instance.GetElementFromType(element);
        newSpell.spell.shape = Singleton<CardManager>.instance.GetShapeFromType(shape);
        newSpell.spell.cast = Singleton<CardManager>.instance.GetCastFromType(cast);
        // Each component is pointed at the new spell, so the shape reads this object's transform.
        newSpell.spell.element.mySpellObject = newSpell;
        newSpell.spell.shape.mySpellObject = newSpell;
        newSpell.spell.cast.mySpellObject = newSpell;
        newSpell.name = "Spell: " + newSpell.spell.cast.spellName + " " + newSpell.spell.shape.spellName + " " + newSpell.spell.element.spellName;
        // ShowShapeOnCursor moves the shared shapeCursor to the mouse, not this spell; the spell
        // itself is placed at position on the next line.
        newSpell.spell.shape.ShowShapeOnCursor();
        newSpell.transform.position = position;
        newSpell.spellActivated = true;
        newSpell.gameObject.SetActive(true);
    }

    private void Awake()
    {
        // Runs Singleton's Awake before the SpellObject is read from shapeCursor.
        base.Awake();
        spellObject = shapeCursor.GetComponent<SpellObject>();
    }

    private void Update()
    {
        // While the game is paused, neither clicks nor cursor updates are processed.
        if (Singleton<GameController>.instance.paused) return;

        if (IsSpellCastable())
        {
            Singleton<CardManager>.instance.ColorAllCardsOfType(Color.gray);
            shapeCursor.SetActive(true);
            // The cursor sprite is indexed by the shape's type value, so shapeCursorSprites must
            // follow the shape index order.
            shapeCursor.GetComponent<SpriteRenderer>().sprite = shapeCursorSprites[spellObject.spell.shape.mySpellTypeValue];
            
            spellObject.spell.shape.ShowShapeOnCursor();
            if (Input.GetMouseButtonDown(0))
                CastSpell();
        }
        // Right click clears the spell even when it is incomplete.
        if (Input.GetMouseButtonDown(1))
            ClearSpell();
    }
}
