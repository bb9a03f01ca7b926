/*
 * Lingering cast: halves spell damage on initialisation, then fires every 0.5 seconds until its
 * 8-second lifetime runs out.
 */
using UnityEngine;

[System.Serializable]
public class Lingering : Cast
{
    public float timer = 0;
    public float timeTillDelete = 8;
    public float lingeringDamageTime = 0.5f;

    public Lingering(int mySpellTypeValue) : base(mySpellTypeValue) {}

    public override bool CheckTriggered()
    {
        // finished can be set on a frame that returns false, and SpellObject only acts on it on
        // the next frame that fires, so the spell may outlast 8 seconds by up to one interval.
        timeTillDelete -= Time.deltaTime;

        if (timeTillDelete <= 0)
        {
            finished = true;
        }


        timer += Time.deltaTime;
        if(timer >= lingeringDamageTime)
        {
            timer = 0;
            return true;
        }

        return false;

    }

    public override void SetName()
    {
        spellName = "Lingering";
    }

    public override void InitComponent()
    {
        mySpellObject.spell.damage *= 0.5f;
        mySpellObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("SFX/Beam_Wall");
        mySpellObject.GetComponent<AudioSource>().Play();
    }
}
