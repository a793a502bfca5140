/*
 * Tracks horizontal drags with the primary mouse button. It succeeds on press and, while the
 * button is held, writes the x movement since the previous call to "Direction".
 */
using UnityEngine;

public class IfTouchMove : BTAction
{
    private float _current;

    public override ActionResult Process()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _current = Input.mousePosition.x;
            return ActionResult.Success;
        }

        if (Input.GetMouseButton(0))
        {
            // Positive means a move to the right in screen pixels; going from 120 to 150 gives 30.
            float dir = Input.mousePosition.x - _current;
            blackboard.SetValue("Direction", dir);
            _current = Input.mousePosition.x;
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }
}
