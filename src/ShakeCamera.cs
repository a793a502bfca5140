/*
 * Starts a shake on the main camera's CameraOrthographic component.
 */
using UnityEngine;

public class ShakeCamera : BTAction
{

    public override ActionResult Process()
    {
        Camera.main.GetComponent<CameraOrthographic>().StartShake();
        return ActionResult.Success;
    }
}
