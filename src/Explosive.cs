/*
 * Defines an enemy that explodes instead of taking fire or lightning damage, and that also
 * explodes when it damages the castle.
 */
using UnityEngine;

public class Explosive : Enemy
{
    public GameObject explosion;
    public bool exploding = false;
    protected override bool DealtDamage(float damage, DamageStatusType damageType)
    {
        switch (damageType)
        {
            case DamageStatusType.Fire:
                if (!exploding)
                {
                    Explode();
                }
                health = 0;
                return true;
            case DamageStatusType.Water:
                return false;
            // Guarded like fire, so a second lightning hit in the same frame does not blast again.
            case DamageStatusType.Lightning:
                if (!exploding)
                {
                    Explode();
                }
                health = 0;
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
                return false;
            case DamageStatusType.Soak:
                // Each soak divides the current speed again, so two soaks from speed 6 leave 6 /
                // 36, about 0.17.
                speed /= 6;
                return true;
            case DamageStatusType.Corrode:
                // Corrode sets the modifier rather than multiplying it, so repeated corrosion
                // stays at 1.25.
                damageModifier = 1.25f;
                return true;
            case DamageStatusType.Shock:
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
    protected override void onCastleDamage()
    {
        Explode();
    }
    private void Explode()
    {
        // The flag is set before the blast, so any fire damage that comes back to this enemy
        // during the loop takes the guarded branch.
        exploding = true;
        GameObject explosiveExplosionInstance = Instantiate(explosion);
        explosiveExplosionInstance.transform.position = transform.position;
        // Children are detached from the last index down, so detaching does not shift the ones
        // still to visit. They are freed before the root is destroyed and so stay in the scene.
        for (int i = explosiveExplosionInstance.transform.childCount - 1; i >= 0; i--)
        {
            explosiveExplosionInstance.transform.GetChild(i).SetParent(null);
        }
        Destroy(explosiveExplosionInstance);
        GameObject[] enemies;
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for(int i = 0; i < enemies.Length; i++)
        {
            float distanceTo = Vector3.Distance(enemies[i].transform.position, gameObject.transform.position);
            if(distanceTo <= 5f)
            {
                // Every tagged enemy within 5 units takes castleDamage as fire. Nearby explosives
                // can explode in turn.
                enemies[i].GetComponent<Enemy>().DamageEnemy(castleDamage, DamageStatusType.Fire);
            }
        }
        // The second point shares this enemy's x, so in the plane only the vertical gap counts. At
        // y 3 with the wall at y -1.5 the gap is 4.5, which is inside range.
        if(Vector3.Distance(transform.position, new Vector3(transform.position.x, GameObject.Find("Castle Wall").transform.position.y)) <= 5f)
        {
            GameObject.Find("Castle Wall").GetComponent<CastleManager>().DamageCastle(castleDamage);
        }
        Destroy(gameObject);
    }
}
