/*
 * Deals a single Soak hit of 5 when the effect starts, does nothing per tick, and restores the
 * enemy's speed to defaultSpeed when removed.
 */
using UnityEngine;

public class Soaked : StatusEffect
{
    protected override void ApplyStatusEffect()
    {
        // none
    }

    public override void InitStatusEffect()
    {
        statusEffectValue = 5f;
        effectedEnemy.DamageEnemy(statusEffectValue, DamageStatusType.Soak);
    }

    protected override void UndoStatusEffect()
    {
        effectedEnemy.speed = effectedEnemy.defaultSpeed;
    }
}
