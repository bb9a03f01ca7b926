/*
 * Water element: when its spell triggers, it deals the spell's damage as Water damage to every
 * enemy the shape caught and adds the status effect whose enum value matches this element's type
 * value.
 */
using UnityEngine;
[SerializeField]
public class Water : Element
{
    public Water(int mySpellTypeValue) : base(mySpellTypeValue) {}

    public override void EffectObjects()
    {
        if (mySpellObject.spell.shape.effectedEnemies != null)
        {
            foreach (Enemy enemy in mySpellObject.spell.shape.effectedEnemies)
            {
                Debug.Log("Effected: " + enemy.gameObject.name);
                enemy.DamageEnemy(mySpellObject.spell.damage, DamageStatusType.Water);
                enemy.AddStatusEffect((StatusEffectEnum)mySpellTypeValue);
            }
        }
    }

    public override void SetName()
    {
        spellName = "Water";
    }

    public override void InitComponent() { }
}
