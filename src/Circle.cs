/*
 * Implements a circular shape that gathers every enemy-layer collider within baseRadius +
 * uniformScale of the spell object and draws four red radius spokes as a debug aid. While aiming,
 * the shared cursor follows the mouse on both axes, but the spokes are drawn around the spell
 * object rather than around the cursor.
 */
using UnityEngine;
[SerializeField]
public class Circle : Shape
{
    /// <summary>
    /// Base radius. The hit radius is baseRadius + uniformScale, e.g. 0.7 + 0.5 = 1.2.
    /// </summary>
    private const float baseRadius = 0.7f;

    public Circle(int mySpellTypeValue, SpellObject spellObject) : base(mySpellTypeValue, spellObject)
    { }

    public override Enemy[] DetectObjectsInsideShape()
    {
        Vector3 center = mySpellObject.transform.position;
        // The four spokes run right, left, up and down at the hit radius, so they show the reach
        // of the overlap test below.
        Debug.DrawLine(center, new Vector3(center.x + baseRadius + uniformScale, center.y, center.z), Color.red);
        Debug.DrawLine(center, new Vector3(center.x - baseRadius - uniformScale, center.y, center.z), Color.red);
        Debug.DrawLine(center, new Vector3(center.x, center.y + baseRadius + uniformScale, center.z), Color.red);
        Debug.DrawLine(center, new Vector3(center.x, center.y - baseRadius - uniformScale, center.z), Color.red);
        
        // Unlike Point, the radius grows by adding uniformScale rather than by multiplying.
        Collider2D[] overlap = Physics2D.OverlapCircleAll(new Vector2(mySpellObject.transform.position.x, mySpellObject.transform.position.y), baseRadius + uniformScale, layerMask);
        Enemy[] enemys = new Enemy[overlap.Length];
        for (int i = 0; i < overlap.Length; i++)
            enemys[i] = overlap[i].GetComponent<Enemy>();
        return enemys;
    }
    public override void ShowShapeOnCursor()
    {
        Vector3 mousePos2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(mousePos2);
        // The cursor takes the full converted mouse position, including its z.
        Singleton<SpellManager>.instance.shapeCursor.transform.position = mouseWorldPos;

        Vector3 center = mySpellObject.transform.position;
        Debug.DrawLine(center, new Vector3(center.x + baseRadius + uniformScale, center.y, center.z), Color.red);
        Debug.DrawLine(center, new Vector3(center.x - baseRadius - uniformScale, center.y, center.z), Color.red);
        Debug.DrawLine(center, new Vector3(center.x, center.y + baseRadius + uniformScale, center.z), Color.red);
        Debug.DrawLine(center, new Vector3(center.x, center.y - baseRadius - uniformScale, center.z), Color.red);
    }

    public override void SetName()
    {
        spellName = "Circle";
    }
    public override void InitComponent()
    {
    }
}
