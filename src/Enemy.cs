/*
 * Base behaviour for enemies. Awake builds a health bar under the canvas and hides its status
 * icons. Each physics step moves the enemy down, destroys it off-screen or at zero health, keeps
 * the bar above it, runs the hit flash, damages the castle on a cooldown after contact, and calls
 * the subclass's effect on other enemies. Spells reach it through DamageEnemy and AddStatusEffect,
 * and subclasses decide through DealtDamage and DealtStatus whether a hit lands.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class Enemy : MonoBehaviour
{
    public GameObject enemyUI;
    public EnemyType enemyType;

    public float enemyUIOffset = .75f;

    public float defaultHealth = 10;
    public float health = 10;

    public float defaultSpeed = 25;
    public float speed = 25;

    public float defaultCastleDamage = 1;
    public float castleDamage = 1;

    public float defaultHitCoolDown = .75f;
    public float hitCoolDown = .75f;

    public List<StatusEffect> statusEffects;
    public List<GameObject> statusEffectGameObjects;
    public GameObject statusEffectHolder;
    /// <summary>
    /// Seconds since the last castle hit; it counts only while hitCastle is set.
    /// </summary>
    public float hitTimer = 0;
    public bool hitCastle = false;

    [Header("Flashing")]
    public float timeToFlash = 1;
    public float flashFrequency = .25f;
    public bool flashing = false;
    public bool isFlashed = false;

    public float flashTime = 0;
    public float flashTimer = 0;

    public float damageModifier = 1;
    private GameObject castleWall;

    void Awake()
    {
        enemyUI = Instantiate(Singleton<EnemyManager>.instance.enemyUIPrefab, GameObject.Find("Canvas").transform.Find("Enemy Heal The Bars"));
        // The bar's range is fixed to health at spawn, so later health is shown as a fraction of
        // that starting value.
        enemyUI.GetComponentInChildren<Slider>().maxValue = health;
        enemyUI.GetComponentInChildren<Slider>().value = health;

        statusEffectHolder = enemyUI.transform.Find("StatusEffects").gameObject;
        

        // Takes the first COUNT children of StatusEffects in order, so the child order must match
        // StatusEffectEnum; the list is appended to, not cleared.
        for(int i = 0; i < (int)StatusEffectEnum.COUNT; i++)
        {
            statusEffectGameObjects.Add(statusEffectHolder.transform.GetChild(i).gameObject);
        }
        for(int i = 0; i < (int)StatusEffectEnum.COUNT; i++)
        {
            statusEffectGameObjects[i].SetActive(false);
        }
    }
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed 25 with a 0.02 s
        // step gives 0.5 units per second downward.
        GetComponent<Rigidbody2D>().velocity = Vector2.down * speed * Time.deltaTime;

        if (transform.position.y <= -6.0f || health <= 0)
        {
            // Destroy is deferred to the end of the frame, so the rest of this step still runs.
            Destroy(this.gameObject);
        }

        // Keeps the bar enemyUIOffset world units above the enemy by converting that point to
        // screen space.
        enemyUI.GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y + enemyUIOffset, 0));

        CheckForFlashing();

        CheckForHitCastle();

        EffectOtherEnemies();
    }

    /// <summary>
    /// Once the wall has been touched, damage lands every hitCoolDown seconds, the first hit only
    /// after one full cooldown; hitCastle is never cleared here.
    /// </summary>
    private void CheckForHitCastle()
    {
        if (hitCastle)
        {
            hitTimer += Time.deltaTime;
            if (hitTimer >= hitCoolDown)
            {
                hitTimer = 0;

                if (castleWall.GetComponent<CastleManager>() != null)
                {
                    castleWall.GetComponent<CastleManager>().DamageCastle(castleDamage);
                    onCastleDamage();
                }
            }
        }
    }

    /// <summary>
    /// Hook for subclasses, called after each castle hit.
    /// </summary>
    protected virtual void onCastleDamage(){}

    /// <summary>
    /// Restarting while already flashing resets the remaining time but keeps the current toggle
    /// phase.
    /// </summary>
    void StartFlash()
    {
        flashing = true;

        flashTime = timeToFlash;
    }

    /// <summary>
    /// Toggles between red and white every flashFrequency seconds until flashTime runs out, then
    /// leaves the sprite white; the defaults of 1 s and 0.25 s give about four toggles.
    /// </summary>
    void CheckForFlashing()
    {
        if (flashing)
        {
            flashTime -= Time.deltaTime;
            flashTimer += Time.deltaTime;

            if (flashTimer > flashFrequency)
            {
                isFlashed = !isFlashed;
                flashTimer = 0;
            }

            if (isFlashed)
            {
                GetComponent<SpriteRenderer>().color = Color.red;

            }
            else
            {
                GetComponent<SpriteRenderer>().color = Color.white;
            }

            if (flashTime <= 0)
            {
                flashing = false;
                GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// If the enemy already has the effect, InitStatusEffect is re-run on the existing component
    /// instead of adding a second one; a new component is tagged with its enum value.
    /// </summary>
    public void AddStatusEffect(StatusEffectEnum statusEffectEnum)
    {
        switch (statusEffectEnum)
        {
            case StatusEffectEnum.Burning:
                if (gameObject.GetComponent<Burning>() != null)
                {
                    gameObject.GetComponent<Burning>().InitStatusEffect();
                }
                else
                {
                    gameObject.AddComponent<Burning>().statusEffectType = StatusEffectEnum.Burning;
                }

                break;

            case StatusEffectEnum.Soaked:
                if (gameObject.GetComponent<Soaked>() != null)
                {
                    gameObject.GetComponent<Soaked>().InitStatusEffect();
                }
                else
                {
                    gameObject.AddComponent<Soaked>().statusEffectType = StatusEffectEnum.Soaked;
                }
                break;

            case StatusEffectEnum.Corroding:
                if (gameObject.GetComponent<Corroding>() != null)
                {
                    gameObject.GetComponent<Corroding>().InitStatusEffect();
                }
                else
                {
                    gameObject.AddComponent<Corroding>().statusEffectType = StatusEffectEnum.Corroding;
                }
                break;

            case StatusEffectEnum.Shocked:
                if (gameObject.GetComponent<Shocked>() != null)
                {
                    gameObject.GetComponent<Shocked>().InitStatusEffect();
                }
                else
                {
                    gameObject.AddComponent<Shocked>().statusEffectType = StatusEffectEnum.Shocked;
                }
                break;

            // COUNT is the enum's size marker, not a real effect.
            case StatusEffectEnum.COUNT:
                Debug.LogError("ApplyStatusEffect was given COUNT statuseffect as enum");
                break;
            default:
                Debug.LogError("ApplyStatusEffect was given null statuseffect as enum");
                break;
        }
    }

    /// <summary>
    /// The bar lives under the canvas, not under the enemy, so it must be destroyed explicitly;
    /// children named shadow are kept.
    /// </summary>
    private void OnDestroy()
    {
        Destroy(enemyUI);

        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).name == "shadow")
                    continue;
                Destroy(transform.GetChild(i).gameObject);
            }
        }
    }

    protected abstract bool DealtDamage(float damage, DamageStatusType damageType);

    public abstract bool DealtStatus(float damage, DamageStatusType statusType);

    protected abstract void EffectOtherEnemies();

    /// <summary>
    /// Remembers which wall was hit so CheckForHitCastle can damage it later.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Castle Wall")
        {
            castleWall = collision.gameObject;
            hitCastle = true;
        }
    }

    public void DamageEnemy(float damage, DamageStatusType type)
    {
        // Damage types after Shock go to DealtDamage and Burn to Shock go to DealtStatus. Either
        // way the bar, flash and sound update only when the call returns true.
        if (type > DamageStatusType.Shock)
        {
            if (DealtDamage(damage, type))
            {
                enemyUI.GetComponentInChildren<Slider>().value = health;
                StartFlash();
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            if (DealtStatus(damage, type))
            {
                enemyUI.GetComponentInChildren<Slider>().value = health;
                StartFlash();
                GetComponent<AudioSource>().Play();
            }
        }
    }
}
