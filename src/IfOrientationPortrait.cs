/*
 * Succeeds while the screen stays portrait and the main camera's orthographic size is still below
 * 13.1. It also succeeds on the call that first sees a switch from a non-portrait orientation into
 * portrait. The last seen orientation is kept in _current.
 */
using UnityEngine;

public class IfOrientationPortrait : BTAction
{
    private ScreenOrientation _current;

    protected override void Awake()
    {
        base.Awake();
        _current = Screen.orientation;
    }

    public override ActionResult Process()
    {
        if (_current == ScreenOrientation.Portrait || _current == ScreenOrientation.PortraitUpsideDown)
        {
            if (_current == Screen.orientation)
            {
                if (Camera.main.orthographicSize < 13.1f)
                {
                    return ActionResult.Success;
                }
            }
        }

        // Transition case: the previous orientation was not portrait and the screen has changed.
        if (_current != ScreenOrientation.Portrait
            && _current != ScreenOrientation.PortraitUpsideDown
            && _current != Screen.orientation)
        {
            if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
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
