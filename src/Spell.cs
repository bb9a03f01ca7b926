/*
 * Holds the three components that make up one spell, plus its damage, which casts scale.
 */
using UnityEngine;

[System.Serializable]
public class Spell
{
    public Cast cast = null;
    public Shape shape = null;
    public Element element = null;

    public float damage = 1;

    public void EraseSpell()
    {
        cast = null;
        shape = null;
        element = null;
    }
}
