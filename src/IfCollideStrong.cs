/*
 * Succeeds when the magnitude of the stored "CollisionVelocity" reaches Treshold; a relative speed
 * of exactly 5 against Treshold 5 passes.
 */
using UnityEngine;

public class IfCollideStrong : BTAction
{
    public float Treshold;

    public override ActionResult Process()
    {
        Vector3 velocity = blackboard.GetValue<Vector3>("CollisionVelocity");
        float strength = velocity.magnitude;

        if (strength >= Treshold)
        {
            return ActionResult.Success;
        }
        
        return ActionResult.Fail;
    }
}
