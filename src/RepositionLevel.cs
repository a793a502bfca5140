/*
 * Lays level pieces end to end along z. Each piece is centred half its Size past the running
 * "NextLevelEdge", and the edge then advances by Size.
 */
using UnityEngine;

public class RepositionLevel : BTAction
{
    public float StartLength = 8;

    protected override void Awake()
    {
        base.Awake();
        
        // Seeds the edge so that the first piece starts at StartLength.
        blackboard.SetValue<float>("NextLevelEdge", StartLength);
    }

    public override ActionResult Process()
    {
        float size = blackboard.GetValue<float>("Size");

        GameObject obj = blackboard.GetValue<GameObject>("LevelObject");
        if (obj==null)
        {
            return ActionResult.Fail;
        }

        float nextEdge = blackboard.GetValue<float>("NextLevelEdge");
        // Example: with edge 8 and Size 40, the centre is at z 28 and the next edge is 48.
        obj.transform.position = new Vector3(0, 0, nextEdge + size / 2);

        nextEdge += size;
        blackboard.SetValue<float>("NextLevelEdge", nextEdge);
        return ActionResult.Success;
    }
}
