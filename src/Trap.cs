/*
 * Trap cast: waits until anything is inside its shape, then fires once and finishes. Damage starts
 * at 0.75 times base and ramps up while it waits.
 */
using UnityEngine;

[System.Serializable]
public class Trap : Cast
{
    private float defaultDamage = 1;
    private float currentMultiplier = 1;
    public float maxMultiplier = 3;
    public float secondsToMaxMultiplier = 4;

    private bool firstframe = true;

    public Trap(int mySpellTypeValue) : base(mySpellTypeValue){}

    public override bool CheckTriggered()
    {
        if(firstframe)
        {
            // The first call captures the base damage and returns without firing.
            defaultDamage = mySpellObject.spell.damage;
            currentMultiplier = 0.75f;
            mySpellObject.spell.damage = defaultDamage * currentMultiplier;
            firstframe = false;
            return false;
        }

        if (mySpellObject.spell.shape.DetectObjectsInsideShape().Length > 0)
        {
            finished = true;
            return true; 
        }

        if (currentMultiplier < maxMultiplier)
        {
            // Grows by maxMultiplier / secondsToMaxMultiplier per second: 3 / 4 = 0.75, so 0.75
            // reaches 3 after 3 seconds; the last step can pass 3 slightly.
            currentMultiplier += maxMultiplier * mySpellObject.GetDeltaTime() / secondsToMaxMultiplier;

            mySpellObject.spell.damage = defaultDamage * currentMultiplier;
        }

        return false;
    }

    public override void SetName()
    {
        spellName = "Trap";
    }

    public override void InitComponent() { }
}
