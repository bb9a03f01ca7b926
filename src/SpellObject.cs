/*
 * Runs one spell in the scene once it is activated, and does nothing while the game is paused. The
 * first active frame spawns the shape's particle effect, tinted for the element. After that, each
 * frame fades the sprite and asks the cast whether to fire; when it fires, the shape collects
 * enemies and the element acts on them. When the cast finishes, the object fades out and destroys
 * itself, and OnDestroy lets its particles play out.
 */
using UnityEngine;

[System.Serializable]
public class SpellObject : MonoBehaviour
{
    public Spell spell;

    public GameObject particleEffectShape;

    public bool spellActivated = false;
    private bool justActivated = false;
    private ParticleSystem[] ps;
    private ParticleSystemRenderer[] psr;

    public bool setForDestroy = false;
    void Update()
    {
        if(Singleton<GameController>.instance.paused)
        {
            return;
        }

        if(spellActivated)
        {
            CheckJustActivated();

            if (GetComponent<SpriteRenderer>().color.a >= 0.1f)
            {
                // Moves 1% toward transparent per frame, not scaled by time, and snaps to clear
                // once alpha drops below 0.1.
                GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, Color.clear, 0.01f);
            }
            else
            {
                GetComponent<SpriteRenderer>().color = Color.clear;
            }

            if (spell.cast.CheckTriggered())
            {
                // The shape's enemy list must be refreshed before EffectObjects, which reads it.
                spell.shape.effectedEnemies = spell.shape.DetectObjectsInsideShape();
                spell.element.EffectObjects();
                if (spell.cast.finished)
                {
                    spellActivated = false;

                    Debug.Log("Spell Finished, Destroying");
                    setForDestroy = true;
                }
            }
        }

        // Also reached on the frame the cast finishes, so fading out starts at once.
        if(setForDestroy)
        {

            if (GetComponent<SpriteRenderer>().color.a >= 0.1f)
            {
                GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, Color.clear, 0.01f);
            }
            else
            {
                GetComponent<SpriteRenderer>().color = Color.clear;
                Destroy(this.gameObject);
            }
        }
    }

    private void CheckJustActivated()
    {
        // Runs once: the particle prefab is chosen by the shape's type value, and material and
        // trail colour by the element's.
        if (!justActivated)
        {
            particleEffectShape = GameObject.Instantiate(Singleton<SpellManager>.instance.particleEffectShapes[spell.shape.mySpellTypeValue], this.transform);
            particleEffectShape.transform.position = this.transform.position;
            // A prefab with its own ParticleSystem uses just that one; otherwise all systems in
            // its children are used.
            if(particleEffectShape.GetComponent<ParticleSystem>() != null)
            {
                ps = new ParticleSystem[] { particleEffectShape.GetComponent<ParticleSystem>() };
                psr = new ParticleSystemRenderer[] { particleEffectShape.GetComponent<ParticleSystemRenderer>() };

            }
            else if(particleEffectShape.GetComponentsInChildren<ParticleSystem>() != null)
            {
                ps = particleEffectShape.GetComponentsInChildren<ParticleSystem>();
                psr = particleEffectShape.GetComponentsInChildren<ParticleSystemRenderer>();
                Debug.Log("Length for ps: " + this.name + " " + ps.Length);
                Debug.Log("Length for psr: " + this.name + " " + ps.Length);

            }

            // psr[i] is paired with ps[i] by index.
            for(int i = 0; i < ps.Length; i++)
            {
                //Two seperate lines for placement of debugging
                psr[i].material = Singleton<EnemyManager>.instance.enemyStatusEffectMaterials[spell.element.mySpellTypeValue];
                ParticleSystem.TrailModule ptm = ps[i].trails;

                Color c = Singleton<SpellManager>.instance.particleEffectColors[spell.element.mySpellTypeValue];
                ParticleSystem.MinMaxGradient trailGradient = new ParticleSystem.MinMaxGradient(c);

                ptm.colorOverLifetime = trailGradient;
            }

            justActivated = true;
        }
    }
    
    /// <summary>
    /// Used by Trap to scale its damage growth.
    /// </summary>
    public float GetDeltaTime()
    {
        return Time.deltaTime;
    }
    private void OnDestroy()
    {
        // There is nothing to release when the spell was never activated.
        if (ps == null)
            return;

        for (int i = 0; i < ps.Length; i++)
        {
            ParticleSystem.MainModule main = ps[i].main;
            // Turning off looping lets each system stop emitting after its current cycle rather
            // than vanish.
            main.loop = false;
        }

        // Detaching keeps the effect alive after this object is destroyed.
        particleEffectShape.transform.SetParent(null);
        if (ps.Length > 1) //if longer than one, then they're a child of the parent
        {
            for (int i = 0; i < ps.Length; i++)
            {
                ps[i].transform.SetParent(null);
            }

            // The container is destroyed only when nothing is left under it and it has no system
            // of its own.
            if (particleEffectShape.transform.childCount > 0 || particleEffectShape.GetComponent<ParticleSystem>() != null)
                return;

            Destroy(particleEffectShape); //must be done afterwards cause loop property
        }

    }
}
