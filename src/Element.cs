/*
 * Base for element components, which apply a spell's effect to enemies. The constructor binds to
 * SpellManager's spell object, fills the card-slot display from the element sprite tables and
 * starts an empty effectedObjects list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public abstract class Element : SpellComponent
{
    public List<GameObject> effectedObjects;
    public Element(int mySpellTypeValue) : base(mySpellTypeValue, Singleton<SpellManager>.instance.spellObject)
    {
        icon = Singleton<SpellManager>.instance.elementSprites[mySpellTypeValue];
        defaultIcon = Singleton<SpellManager>.instance.defaultSprites[0];
        words = Singleton<SpellManager>.instance.elementSpriteWords[mySpellTypeValue];
        SetDisplayObject();
        SetDisplay();

        effectedObjects = new List<GameObject>();
    }
    public abstract void EffectObjects();
}
