/*
 * Sets the attached Camera's orthographic size from the blackboard "OrtoSize" each time it runs,
 * and always succeeds.
 */
using UnityEngine;

public class SetOrtoSize : BTAction
{

    private Camera _camera;
    protected override void Awake()
    {
        base.Awake();
        _camera = GetComponent<Camera>();

    }

    public override ActionResult Process()
    {
        _camera.orthographicSize = blackboard.GetValue<float>("OrtoSize");
        return ActionResult.Success;
    }
}
