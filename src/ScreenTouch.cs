/*
 * Succeeds while the primary mouse button, or a touch on mobile, is held, and fails otherwise.
 */
using UnityEngine;

public class ScreenTouch : BTAction
{

    public override ActionResult Process()
    {

        if (Input.GetMouseButton(0))
        {
            return ActionResult.Success;

        }
        
        return ActionResult.Fail;


    }
}
