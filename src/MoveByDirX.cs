/*
 * Slides Obj along world X by the blackboard "Direction" value times Speed per second and always
 * succeeds.
 */
using UnityEngine;

public class MoveByDirX : BTAction
{
    public Transform obj;
    public float Speed = 0.4f;

    public override ActionResult Process()
    {
        float dir = blackboard.GetValue<float>("Direction");
        obj.Translate(Vector3.right * dir * Speed * Time.deltaTime, Space.World);
        return ActionResult.Success;
    }
}
