/*
 * Implements a wide horizontal wall shape. It finds enemies inside an axis-aligned box centred on
 * the spell object and draws that box as green debug lines. While aiming, the shared cursor is
 * pinned to x = 0 and follows the mouse vertically. The box height grows with uniformScale, which
 * Shape.SetSize stores.
 */
using UnityEngine;
[System.Serializable]
public class Wall : Shape
{
    /// <summary>
    /// The box is 25 wide and 0.25 tall, so it reaches 12.5 units left and right of the centre.
    /// </summary>
    private float wallHeight = 0.25f;
    private float wallWidth = 25f;

    public Wall(int mySpellTypeValue, SpellObject spellObject) : base(mySpellTypeValue, spellObject)
    {    }

    public void DebugDrawCollider()
    {
        Vector3 center = mySpellObject.transform.position;
        float halfWidth = wallWidth / 2;
        float halfHeight = wallHeight / 2;
        Debug.DrawLine(new Vector3(center.x - halfWidth, center.y + halfHeight + uniformScale, center.z), new Vector3(center.x + halfWidth, center.y + halfHeight + uniformScale, center.z), Color.green);
        Debug.DrawLine(new Vector3(center.x + halfWidth, center.y + halfHeight + uniformScale, center.z), new Vector3(center.x + halfWidth, center.y - halfHeight - uniformScale, center.z), Color.green);
        Debug.DrawLine(new Vector3(center.x + halfWidth, center.y - halfHeight - uniformScale, center.z), new Vector3(center.x - halfWidth, center.y - halfHeight - uniformScale, center.z), Color.green);
        Debug.DrawLine(new Vector3(center.x - halfWidth, center.y - halfHeight - uniformScale, center.z), new Vector3(center.x - halfWidth, center.y + halfHeight + uniformScale, center.z), Color.green);
    }

    public override Enemy[] DetectObjectsInsideShape()
    {
        DebugDrawCollider();
        // The box size is (wallWidth, wallHeight + uniformScale) with no rotation, so with
        // uniformScale 0.5 the hit box is 25 by 0.75; only colliders in the Enemies layer mask are
        // returned.
        Collider2D[] overlap = Physics2D.OverlapBoxAll(new Vector2(mySpellObject.transform.position.x, mySpellObject.transform.position.y), new Vector2(wallWidth, wallHeight + uniformScale), 0, layerMask);
        Enemy[] enemys = new Enemy[overlap.Length];
        for (int i = 0; i < overlap.Length; i++)
            enemys[i] = overlap[i].GetComponent<Enemy>();
        return enemys;
    }

    public override void ShowShapeOnCursor()
    {
        // Using minus the camera z as the depth maps the mouse onto the z = 0 plane for a camera
        // looking along +z.
        Vector3 mousePos2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(mousePos2);
        // X is forced to 0 so the wall stays horizontally centred and only the mouse y aims it.
        Singleton<SpellManager>.instance.shapeCursor.transform.position = new Vector3(0, mouseWorldPos.y, mouseWorldPos.z);

        DebugDrawCollider();
    }

    public override void SetName()
    {
        spellName = "Wall";
    }
    
    public override void InitComponent()
    {
    }
}
