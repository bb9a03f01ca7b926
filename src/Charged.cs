/*
 * Charged cast: on initialisation it raises spell damage by half and plays a sound. It then grows
 * the shape each frame and fires once when the charge timer runs out, marking itself finished.
 */
using UnityEngine;






[System.Serializable]
public class Charged : Cast
{
    public float timeTillExpellChargeDefault = 2;
    public float timeTillExpellCharge = 2;
    public float growSpeed = 4;

    private float uniformScale = 0;

    public Charged(int mySpellTypeValue) : base(mySpellTypeValue) 
    {
        // Field initializers have already run, so this gives a per-second rate of 4 / 2 = 2; the
        // shape's scale reaches 4 when the 2-second charge expires.
        growSpeed /= timeTillExpellChargeDefault;
    }

    public override bool CheckTriggered()
    {
        timeTillExpellCharge -= Time.deltaTime;
        uniformScale += growSpeed * Time.deltaTime;
        mySpellObject.spell.shape.SetSize(uniformScale);


        if (timeTillExpellCharge <= 0)
        {
            finished = true;
            mySpellObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("SFX/Beam_Wall");
            mySpellObject.GetComponent<AudioSource>().Play();
            return true;
        }

        return false;
    }

    public override void InitComponent()
    {
        mySpellObject.spell.damage *= 1.5f;
        mySpellObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("SFX/Lingering");
        mySpellObject.GetComponent<AudioSource>().Play();
    }

    public override void SetName()
    {
        spellName = "Charged";
    }
}
