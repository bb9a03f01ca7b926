/*
 * Base for cast components, which decide when a spell fires. Each binds to SpellManager's current
 * spell object and fills its card-slot display from the cast sprite tables.
 */
using UnityEngine;

[System.Serializable]
public abstract class Cast : SpellComponent
{
    public Cast(int mySpellTypeValue) : base(mySpellTypeValue, Singleton<SpellManager>.instance.spellObject)
    {
        // The clamp to 0..3 affects only the sprite lookups below; the base has already stored the
        // value as passed.
        mySpellTypeValue = ((mySpellTypeValue < 0) ? 0 : (mySpellTypeValue >= 4) ? 3 : mySpellTypeValue);
        icon = Singleton<SpellManager>.instance.castSprites[mySpellTypeValue];
        defaultIcon = Singleton<SpellManager>.instance.defaultSprites[2];
        words = Singleton<SpellManager>.instance.castSpriteWords[mySpellTypeValue];
        SetDisplayObject();
        SetDisplay();
    }
    public bool finished = false;

    public abstract bool CheckTriggered();
}
