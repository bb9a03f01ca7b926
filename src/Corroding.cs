/*
 * Deals a single 1.25 Corrode hit when the effect starts, does nothing per tick, and sets the
 * enemy's damageModifier back to 1 when the effect is removed.
 */
using UnityEngine;

public class Corroding : StatusEffect
{
    protected override void ApplyStatusEffect()
    {
        // none
    }

    public override void InitStatusEffect()
    {
        statusEffectValue = 1.25f;
        effectedEnemy.DamageEnemy(statusEffectValue, DamageStatusType.Corrode);
    }

    protected override void UndoStatusEffect()
    {
        effectedEnemy.damageModifier = 1f;
    }
}
