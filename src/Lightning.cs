/*
 * Lightning element: when its spell triggers, it deals the spell's damage as Lightning damage to
 * every enemy the shape caught and adds the matching status effect.
 */
using UnityEngine;

[SerializeField]
public class Lightning : Element
{
    public Lightning(int mySpellTypeValue) : base(mySpellTypeValue){}

    public override void EffectObjects()
    {
        // Returns without effect when the spell has no shape, before the shape's enemy list is
        // read.
        if(mySpellObject.spell.shape == null)
        {
            return;
        }
        if (mySpellObject.spell.shape.effectedEnemies != null)
        {
            foreach (Enemy enemy in mySpellObject.spell.shape.effectedEnemies)
            {
                Debug.Log("Effected: " + enemy.gameObject.name);
                enemy.DamageEnemy(mySpellObject.spell.damage, DamageStatusType.Lightning);
                enemy.AddStatusEffect((StatusEffectEnum)mySpellTypeValue);
            }
        }
    }

    public override void SetName()
    {
        spellName = "Lightning";
    }

    public override void InitComponent() {}
}
