/*
 * Defines an enemy that fire heals rather than hurts, and that water hurts at double rate.
 */
using UnityEngine;

public class Fiery : Enemy
{
    protected override bool DealtDamage(float damage, DamageStatusType damageType)
    {
        switch (damageType)
        {
            case DamageStatusType.Fire:
                // Fire adds its damage as health, capped at defaultHealth. At 8 of 10 health, a
                // 5-point hit gives 13, which is cut back to 10.
                if(health <= defaultHealth)
                {
                    health += damage;
                }
                if(health > defaultHealth)
                {
                    health = defaultHealth;
                }
                return true;
            case DamageStatusType.Water:
                // Water damage is doubled and also scaled by damageModifier, so 4 damage after
                // corrosion removes 4 × 2 × 1.25 = 10.
                health -= damage * 2 * damageModifier;
                return true;
            case DamageStatusType.Lightning:
                health -= damage * damageModifier;
                return true;
            case DamageStatusType.Acid:
                health -= damage * damageModifier;
                return true;
            case DamageStatusType.COUNT:
                Debug.LogError("DealtDamage was given COUNT damagestatus enum");
                break;

            default:
                Debug.LogError("DealtDamage was given null damagestatus enum");
                break;
        }
        return false;
    }
    /// <summary>
    /// Every status returns false, even soak, corrode and shock, which still change speed,
    /// damageModifier or hitCoolDown. Burn changes nothing.
    /// </summary>
    public override bool DealtStatus(float damage, DamageStatusType damageType)
    {
        switch (damageType)
        {
            case DamageStatusType.Burn:
                return false;
            case DamageStatusType.Soak:
                speed /= 6;
                return false;
            case DamageStatusType.Corrode:
                damageModifier = 1.25f;
                return false;
            case DamageStatusType.Shock:
                hitCoolDown *= 2;
                return false;
            case DamageStatusType.COUNT:
                Debug.LogError("DealtStatus was given COUNT damagestatus enum");
                break;

            default:
                Debug.LogError("DealtStatus was given null damagestatus enum");
                break;
        }
        return false;
    }
    protected override void EffectOtherEnemies()
    {

    }
}
