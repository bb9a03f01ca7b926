/*
 * Defines an enemy that acid hurts at double rate and that passes lightning on to others instead
 * of taking it.
 */
using UnityEngine;

public class Metal : Enemy
{
    public GameObject lightning;
    /// <summary>
    /// Limits the chain to one firing per enemy, which stops chains from bouncing between metal
    /// enemies.
    /// </summary>
    private bool hasChained = false;
    protected override bool DealtDamage(float damage, DamageStatusType damageType)
    {
        switch (damageType)
        {
            case DamageStatusType.Fire:
                health -= damage * damageModifier;
                return true;
            case DamageStatusType.Water:
                health -= damage * damageModifier;
                return true;
            case DamageStatusType.Lightning:
                if (!hasChained)
                {
                    chainLightning();
                    hasChained = true;
                }
                // Lightning never lowers this enemy's health and always returns false.
                return false;
            case DamageStatusType.Acid:
                health -= damage * 2 * damageModifier;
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
                return false;
            case DamageStatusType.Soak:
                // Soak slows to a sixth yet returns false, while corrode and shock return true.
                speed /= 6;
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
    private void chainLightning()
    {
        // Set before any damage goes out, so lightning that reaches this enemy again during its
        // own chain finds the guard already set.
        hasChained = true;
        GameObject metalLightningInstance = Instantiate(lightning);
        metalLightningInstance.transform.position = transform.position;
        for(int i = metalLightningInstance.transform.childCount - 1; i >= 0; i--)
        {
            metalLightningInstance.transform.GetChild(i).SetParent(null);
        }
        Destroy(metalLightningInstance);

        GameObject[] enemies;
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for(int i = 0; i < enemies.Length; i++)
        {
            float distance = Vector3.Distance(enemies[i].transform.position, transform.position);
            // Other metal enemies within 5 units get zero-damage lightning, which can set off
            // their own single chain. Every other enemy in range takes 3. With metal enemies at x
            // 0, 4 and 8, the first reaches only the one at 4, whose chain can then reach the one
            // at 8.
            if(enemies[i].GetComponent<Metal>() != null)
            {
                if (distance <= 5f)
                {
                    enemies[i].GetComponent<Enemy>().DamageEnemy(0f, DamageStatusType.Lightning);
                }
            }
            else
            {
                if (distance <= 5f)
                {
                    enemies[i].GetComponent<Enemy>().DamageEnemy(3f, DamageStatusType.Lightning);
                }
            }
        }
    }
}
