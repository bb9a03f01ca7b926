/*
 * Fire element: when its spell triggers, it logs the shape and then deals the spell's damage as
 * Fire damage to every enemy the shape caught, adding the matching status effect.
 */
using UnityEngine;

[System.Serializable]
public class Fire : Element
{

    public Fire(int mySpellTypeValue) : base(mySpellTypeValue) { }

    public override void EffectObjects()
    {
        Debug.Log(mySpellObject.spell.shape);
        if (mySpellObject.spell.shape.effectedEnemies != null)
        {
            foreach (Enemy enemy in mySpellObject.spell.shape.effectedEnemies)
            {
                Debug.Log("Effected: " + enemy.gameObject.name);
                enemy.DamageEnemy(mySpellObject.spell.damage, DamageStatusType.Fire);
                // The status effect is picked by casting this element's type value to
                // StatusEffectEnum.
                enemy.AddStatusEffect((StatusEffectEnum)mySpellTypeValue);

            }
        }
    }

    public override void SetName()
    {
        spellName = "Fire";
    }

    public override void InitComponent() { }
}
