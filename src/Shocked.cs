/*
 * Deals one Shock hit of statusEffectValue, which this class never sets, and restores the enemy's
 * hitCoolDown to defaultHitCoolDown on removal.
 */
using UnityEngine;

public class Shocked : StatusEffect
{
    protected override void ApplyStatusEffect()
    {
        // none
    }

    public override void InitStatusEffect()
    {
        effectedEnemy.DamageEnemy(statusEffectValue, DamageStatusType.Shock);
    }

    protected override void UndoStatusEffect()
    {
        effectedEnemy.hitCoolDown = effectedEnemy.defaultHitCoolDown;
    }
}
