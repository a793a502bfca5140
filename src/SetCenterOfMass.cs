/*
 * Moves the Rigidbody's centre of mass to the Center marker's localPosition, failing if either one
 * is missing; the offset is read as local to the body.
 */
using UnityEngine;

public class SetCenterOfMass : BTAction
{
    public Transform Center;
    private Rigidbody _body;
    protected override void Awake()
    {
        base.Awake();
        _body = GetComponent<Rigidbody>();
    }

    public override ActionResult Process()
    {
        if (Center == null || _body == null)
        {
            return ActionResult.Fail;
        }
        _body.centerOfMass = Center.localPosition;
        return ActionResult.Success;
    }
}
