/*
 * Base for spell shapes. The constructor pulls the icon, default icon and word sprites from
 * SpellManager, indexed by the shape's type value, and limits detection to the Enemies layer.
 * Subclasses aim through ShowShapeOnCursor and collect targets through DetectObjectsInsideShape,
 * and both read the uniformScale that SetSize stores.
 */
using UnityEngine;

[SerializeField]
public abstract class Shape : SpellComponent
{
    protected LayerMask layerMask;
    protected float uniformScale;
    public Enemy[] effectedEnemies;

    public Shape(int mySpellTypeValue, SpellObject spellObject) : base(mySpellTypeValue, spellObject)
    {
        icon = Singleton<SpellManager>.instance.shapeSprites[mySpellTypeValue];
        defaultIcon = Singleton<SpellManager>.instance.defaultSprites[1];
        words = Singleton<SpellManager>.instance.shapeSpriteWords[mySpellTypeValue];
        layerMask = LayerMask.GetMask("Enemies");
        SetDisplayObject();
        SetDisplay();
    }    
    /// <summary>
    /// Stores uniformScale and scales the visuals. When the spell object has a child, every
    /// particle system under the first child is scaled; otherwise the whole spell object is scaled.
    /// </summary>
    public void SetSize(float value)
    {
        uniformScale = value;
        if (mySpellObject.transform.childCount > 0 && mySpellObject.transform.GetChild(0).transform.GetComponentsInChildren<ParticleSystem>() != null)
        {
            foreach (ParticleSystem particle in mySpellObject.transform.GetChild(0).transform.GetComponentsInChildren<ParticleSystem>())
            {
                particle.transform.localScale = new Vector3(value, value, value);
            }
        }
        else
        {
            mySpellObject.transform.localScale = new Vector3(value, value, value);
        }
    }

    public abstract void ShowShapeOnCursor();
    public abstract Enemy[] DetectObjectsInsideShape();
}
