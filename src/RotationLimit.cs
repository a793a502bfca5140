/*
 * Locks the yaw to the value captured in Awake, overwriting y on each call while keeping the x and
 * z rotation.
 */
using UnityEngine;

public class RotationLimit : BTAction
{
    private float _value;

    protected override void Awake()
    {
        base.Awake();

        _value = transform.eulerAngles.y;
    }

    public override ActionResult Process()
    {
        Vector3 euler = transform.eulerAngles;
        transform.eulerAngles = new Vector3(euler.x, _value, euler.z);
        return ActionResult.Success;
    }
}
