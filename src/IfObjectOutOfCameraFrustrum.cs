/*
 * Succeeds only after Unity reports that the object's renderer has become invisible to every
 * camera, and fails again once it is visible. It starts out counted as visible.
 */
using UnityEngine;

public class IfObjectOutOfCameraFrustrum : BTAction
{
    private bool _visible = true;

    public override ActionResult Process()
    {
        if (_visible)
        {
            return ActionResult.Fail;
        }

        Debug.Log("IfObjectOutOfCameraFrustrum returns success");
        return ActionResult.Success;
    }

    private void OnBecameVisible()
    {
        _visible = true;
    }

    private void OnBecameInvisible()
    {
        _visible = false;
    }
}
