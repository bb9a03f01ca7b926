/*
 * Defines an enemy that water does not hurt and that lightning hurts at double rate.
 */
using UnityEngine;

public class Watery : Enemy
{
    protected override bool DealtDamage(float damage, DamageStatusType damageType)
    {
        switch (damageType)
        {
            case DamageStatusType.Fire:
                health -= damage * damageModifier;
                return true;
            case DamageStatusType.Water:
                return false;
            case DamageStatusType.Lightning:
                // Lightning damage is doubled and scaled by damageModifier, so 3 damage after
                // corrosion removes 3 × 2 × 1.25 = 7.5.
                health -= damage * 2 * damageModifier;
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
    public override bool DealtStatus(float damage, DamageStatusType damageType)
    {
        switch (damageType)
        {
            case DamageStatusType.Burn:
                // Burn subtracts the raw amount, without damageModifier.
                health -= damage;
                return true;
            case DamageStatusType.Soak:
                // Soak sets speed to twice defaultSpeed instead of slowing the enemy, so repeated
                // soaks do not stack. It returns false.
                speed = defaultSpeed * 2;
                return false;
            case DamageStatusType.Corrode:
                damageModifier = 1.25f;
                return true;
            case DamageStatusType.Shock:
                hitCoolDown *= 2;
                return true;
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
