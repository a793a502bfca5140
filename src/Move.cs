/*
 * Moves this object in world space along the blackboard direction, scaled by the blackboard speed
 * and by Time.deltaTime so the speed is per second.
 */
using BehaviourTrees;
using UnityEngine;

public class Move : BTAction
{
    public string DirectionValueName = "Direction";
    public string SpeedValueName = "Speed";

    public override ActionResult Process()
    {
        Vector3 dir = blackboard.GetValue<Vector3>(DirectionValueName);
        // A zero direction returns Fail and leaves the object in place.
        if (dir == Vector3.zero)
        {
            return ActionResult.Fail;
        }

        float speed = blackboard.GetValue<float>(SpeedValueName);

        transform.Translate(dir * speed * Time.deltaTime, Space.World);

        return ActionResult.Success;
    }
}
