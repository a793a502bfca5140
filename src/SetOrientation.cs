/*
 * Copies the blackboard "Position" x and y onto this transform while keeping its own z, and sets
 * the world Euler angles to "Rotation".
 */
using UnityEngine;

public class SetOrientation : BTAction
{

    public override ActionResult Process()
    {
        Vector3 position = blackboard.GetValue<Vector3>("Position");
        Vector3 rotation = blackboard.GetValue<Vector3>("Rotation");
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        transform.eulerAngles = rotation;

        return ActionResult.Success;
    }
}
