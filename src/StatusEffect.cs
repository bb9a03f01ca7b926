/*
 * Base for timed status effects that sit as components on an enemy object. Start registers the
 * effect with the enemy, shows its indicator, spawns tinted particles and calls InitStatusEffect.
 * FixedUpdate then applies the effect every statusApplyTime seconds until statusLengthTime has
 * passed, at which point the component destroys itself. OnDestroy undoes the effect and removes
 * the indicator and particles.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public abstract class StatusEffect : MonoBehaviour
{
    public Enemy effectedEnemy;
    public float statusEffectValue = 1;
    public float statusLengthTime = 10f;
    public float statusApplyTime = 0.25f;
    public StatusEffectEnum statusEffectType;
    public GameObject statusEffectParticles;
    public const float statusLengthTimeMaximum = 10f;
    public float statusLengthTimer;
    public float statusApplyTimer;
    public abstract void InitStatusEffect();
    protected abstract void ApplyStatusEffect();
    protected abstract void UndoStatusEffect();

    private void Awake()
    {
        effectedEnemy = GetComponent<Enemy>();
    }

    private void Start()
    {
        effectedEnemy.statusEffects.Add(this);
        // The effect type's integer value indexes the enemy's indicator objects, the status
        // materials and the particle colours, so all three must follow StatusEffectEnum order.
        effectedEnemy.statusEffectGameObjects[(int)statusEffectType].SetActive(true);
        InstantiateParticleEffect(statusEffectType);
        InitStatusEffect();
    }

    private void InstantiateParticleEffect(StatusEffectEnum effectEnum)
    {
        statusEffectParticles = Instantiate(Singleton<EnemyManager>.instance.particleStatusEffect, transform.position, transform.rotation, transform);
        statusEffectParticles.GetComponent<ParticleSystemRenderer>().material = Singleton<EnemyManager>.instance.enemyStatusEffectMaterials[(int)effectEnum];
        // The trail colour over lifetime is set to one solid colour for this effect type.
        var trails = statusEffectParticles.GetComponent<ParticleSystem>().trails;
        Color particleColor = Singleton<SpellManager>.instance.particleEffectColors[(int)effectEnum];
        ParticleSystem.MinMaxGradient minMaxGradient = new ParticleSystem.MinMaxGradient(particleColor);
        trails.colorOverLifetime = minMaxGradient;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime yields the fixed time step.
        statusLengthTimer += Time.deltaTime;
        // The indicator fill is elapsed time over the 10-second maximum, so 2.5 s gives 0.25.
        effectedEnemy.statusEffectGameObjects[(int)statusEffectType].transform.Find("Fill").GetComponent<Image>().fillAmount = statusLengthTimer / statusLengthTimeMaximum;
        statusApplyTimer += Time.deltaTime;
        if (statusLengthTimer >= statusLengthTime)
        {
            // Destroy takes effect after this update, so the apply check below still runs in this
            // step.
            Destroy(this);
        }

        // With the default 0.25 s interval and 10 s length, this gives about 40 ticks.
        if (statusApplyTimer >= statusApplyTime)
        {
            statusApplyTimer = 0;
            ApplyStatusEffect();
        }

    }

    private void OnDestroy()
    {
        UndoStatusEffect();
        effectedEnemy.statusEffects.Remove(this);
        if (effectedEnemy.statusEffectGameObjects[(int)statusEffectType] != null)
        {
            effectedEnemy.statusEffectGameObjects[(int)statusEffectType].SetActive(false);
        }
        if (statusEffectParticles != null)
        {
            Destroy(statusEffectParticles);
        }
    }
}
