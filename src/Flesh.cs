/*
 * Defines an enemy that fire hurts at double rate and that water does not hurt at all.
 */
using UnityEngine;

public class Flesh : Enemy
{
    protected override bool DealtDamage(float damage, DamageStatusType damageType)
    {
        switch (damageType)
        {
            case DamageStatusType.Fire:
                health -= damage * 2 * damageModifier;
                return true;
            case DamageStatusType.Water:
                return false;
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
    /// Every status handled here changes the enemy and returns true.
    /// </summary>
    public override bool DealtStatus(float damage, DamageStatusType damageType)
    {
        switch (damageType)
        {
            case DamageStatusType.Burn:
                // Burn subtracts the raw amount, without damageModifier, unlike direct hits.
                health -= damage;
                return true;
            case DamageStatusType.Soak:
                speed /= 6;
                return true;
            case DamageStatusType.Corrode:
                damageModifier = 1.25f;
                return true;
            case DamageStatusType.Shock:
                // Each shock doubles the current cooldown again, so repeated shocks compound: 1
                // becomes 2, then 4.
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
