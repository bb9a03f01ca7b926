/*
 * Implements a tall vertical beam shape. It finds enemies inside an axis-aligned box centred on
 * the spell object and draws that box as cyan debug lines. While aiming, the shared cursor follows
 * the mouse horizontally only, with y pinned to 0. The box width grows with uniformScale, which
 * Shape.SetSize stores.
 */
using UnityEngine;
[System.Serializable]
public class Beam : Shape
{
    /// <summary>
    /// The box is 0.25 wide and 25 tall, so it reaches 12.5 units above and below the centre.
    /// </summary>
    private float beamHeight = 25f;
    private float beamWidth = 0.25f;

    public Beam(int mySpellTypeValue, SpellObject spellObject) : base(mySpellTypeValue, spellObject)
    {    }

    public void DebugDrawCollider()
    {
        Vector3 center = mySpellObject.transform.position;
        float halfWidth = beamWidth / 2;
        float halfHeight = beamHeight / 2;
        Debug.DrawLine(new Vector3(center.x - halfWidth - uniformScale, center.y + halfHeight, center.z), new Vector3(center.x + halfWidth + uniformScale, center.y + halfHeight, center.z), Color.cyan);
        Debug.DrawLine(new Vector3(center.x + halfWidth + uniformScale, center.y + halfHeight, center.z), new Vector3(center.x + halfWidth + uniformScale, center.y - halfHeight, center.z), Color.cyan);
        Debug.DrawLine(new Vector3(center.x + halfWidth + uniformScale, center.y - halfHeight, center.z), new Vector3(center.x - halfWidth - uniformScale, center.y - halfHeight, center.z), Color.cyan);
        Debug.DrawLine(new Vector3(center.x - halfWidth - uniformScale, center.y - halfHeight, center.z), new Vector3(center.x - halfWidth - uniformScale, center.y + halfHeight, center.z), Color.cyan);
    }

    public override Enemy[] DetectObjectsInsideShape()
    {
        DebugDrawCollider();
        // The box size is (beamWidth + uniformScale, beamHeight) with no rotation, so with
        // uniformScale 0.5 the hit box is 0.75 by 25; only colliders in the Enemies layer mask are
        // returned.
        Collider2D[] overlap = Physics2D.OverlapBoxAll(new Vector2(mySpellObject.transform.position.x, mySpellObject.transform.position.y), new Vector2(beamWidth + uniformScale, beamHeight), 0, layerMask);
        Enemy[] enemys = new Enemy[overlap.Length];
        for (int i = 0; i < overlap.Length; i++)
            enemys[i] = overlap[i].GetComponent<Enemy>();
        return enemys;
    }

    public override void ShowShapeOnCursor()
    {
        // Using minus the camera z as the depth places the converted point on the z = 0 plane for
        // a camera looking along +z.
        Vector3 mousePos2 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z);
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(mousePos2);
        // Y is forced to 0 so the beam stays vertically centred and only the mouse x aims it.
        Singleton<SpellManager>.instance.shapeCursor.transform.position = new Vector3(mouseWorldPos.x, 0, mouseWorldPos.z);

        DebugDrawCollider();
    }

    public override void SetName()
    {
        spellName = "Beam";
    }
    public override void InitComponent()
    {
    }

}
