/*
 * Spins this object about Axis in local space at Speed degrees per second.
 */
using UnityEngine;

public class Rotate : BTAction
{
    public Vector3 Axis = new Vector3(0,1,0);
    public float Speed = 3;

    public override ActionResult Process()
    {
        transform.Rotate(Axis, Speed*Time.deltaTime);
        return ActionResult.Success;
    }
}
