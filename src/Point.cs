/*
 * Implements a tiny circular shape that picks at most one enemy-layer collider around the spell
 * object and raises the spell's damage by half when the spell is cast. Its radius is pointSize
 * multiplied by uniformScale and is drawn as four debug spokes around the spell object. While
 * aiming, the shared cursor follows the mouse.
 */
using UnityEngine;
[SerializeField]
public class Point : Shape
{
    /// <summary>
    /// The radius is pointSize times uniformScale, so uniformScale 2 gives 0.2 and uniformScale 0
    /// gives a radius of 0.
    /// </summary>
    private float pointSize = 0.1f;

    public Point(int mySpellTypeValue, SpellObject spellObject) : base(mySpellTypeValue, spellObject)
    {    }

    public override Enemy[] DetectObjectsInsideShape()
    {
        Vector3 center = mySpellObject.transform.position;
        Debug.DrawLine(center, new Vector3(center.x + pointSize * uniformScale, center.y, center.z), Color.blue);
        Debug.DrawLine(center, new Vector3(center.x - pointSize * uniformScale, center.y, center.z), Color.blue);
        Debug.DrawLine(center, new Vector3(center.x, center.y + pointSize * uniformScale, center.z), Color.blue);
        Debug.DrawLine(center, new Vector3(center.x, center.y - pointSize * uniformScale, center.z), Color.blue);
        
        // OverlapCircle returns a single collider, or null when nothing overlaps, so the result
        // holds at most one enemy.
        Collider2D overlap = Physics2D.OverlapCircle(new Vector2(mySpellObject.transform.position.x, mySpellObject.transform.position.y), pointSize * uniformScale, layerMask);
        Enemy[] enemys = new Enemy[1];
        // An empty hit returns an empty array, as the other shapes do.
        if (overlap == null) return new Enemy[0];
        enemys[0] = overlap.GetComponent<Enemy>();
        return enemys;
    }
    public override void ShowShapeOnCursor()
    {
        Vector3 mousePos2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(mousePos2);
        Singleton<SpellManager>.instance.shapeCursor.transform.position = mouseWorldPos;

        Vector3 center = mySpellObject.transform.position;
        Debug.DrawLine(center, new Vector3(center.x + pointSize * uniformScale, center.y, center.z), Color.red);
        Debug.DrawLine(center, new Vector3(center.x - pointSize * uniformScale, center.y, center.z), Color.red);
        Debug.DrawLine(center, new Vector3(center.x, center.y + pointSize * uniformScale, center.z), Color.red);
        Debug.DrawLine(center, new Vector3(center.x, center.y - pointSize * uniformScale, center.z), Color.red);
    }

    public override void SetName()
    {
        spellName = "Point";
    }

    public override void InitComponent()
    {
        // Multiplies the spell's damage by 1.5 each time it runs, so 10 becomes 15;
        // SpellManager.CastSpell calls it once per cast.
        mySpellObject.spell.damage *= 1.5f;
    }
}
