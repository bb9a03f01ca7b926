/*
 * Instant cast: plays its sound on initialisation and reports a trigger on each of its first two
 * checks. The element's effect is therefore applied on two frames before the cast is marked
 * finished.
 */
using UnityEngine;

[System.Serializable]
public class Instant : Cast
{
    private bool firstframe = true;

    public Instant(int mySpellTypeValue) : base(mySpellTypeValue)
    {
        
    }

    public override bool CheckTriggered()
    {
        if (firstframe)
        {
            firstframe = false;
            return true;
        }

        finished = true;
        return true;
    }

    public override void InitComponent()
    {
        mySpellObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("SFX/Instant");
        mySpellObject.GetComponent<AudioSource>().Play();  
    }

    public override void SetName()
    {
        spellName = "Instant";
    }

}
