/*
 * Deals 0.2 Burn damage to the affected enemy on every apply tick and does nothing extra at start
 * or end.
 */
using UnityEngine;

public class Burning : StatusEffect
{
    protected override void ApplyStatusEffect()
    {
        effectedEnemy.DamageEnemy(statusEffectValue, DamageStatusType.Burn);
    }

    public override void InitStatusEffect()
    {
        statusEffectValue = 0.2f;
    }

    protected override void UndoStatusEffect()
    {
        // Nothing special
    }
}
