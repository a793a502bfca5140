/*
 * Succeeds while the screen stays landscape and the main camera's orthographic size is still above
 * 8. It also succeeds on the call that first sees a switch from a non-landscape orientation into
 * landscape. The last seen orientation is kept in _current.
 */
using UnityEngine;

public class IfOrientationLandscape : BTAction
{
    private ScreenOrientation _current;

    protected override void Awake()
    {
        base.Awake();
        _current = Screen.orientation;
    }

    public override ActionResult Process()
    {
        if (_current == ScreenOrientation.LandscapeLeft || _current == ScreenOrientation.LandscapeRight)
        {
            if (_current == Screen.orientation)
            {
                if (Camera.main.orthographicSize > 8.0f)
                {
                    return ActionResult.Success;
                }
            }
        }

        // Transition case: the previous orientation was not landscape and the screen has changed.
        if (_current != ScreenOrientation.LandscapeLeft
            && _current != ScreenOrientation.LandscapeRight
            && _current != Screen.orientation)
        {
            if (Screen.orientation == ScreenOrientation.LandscapeLeft
                || Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                _current = Screen.orientation;
                return ActionResult.Success;
            }
        }

        // Recording the orientation on failure means each change is seen as a transition only
        // once.
        _current = Screen.orientation;
        return ActionResult.Fail;
    }
}
