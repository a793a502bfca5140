/*
 * Waits for the number of seconds stored on the blackboard under DelayName and returns Running
 * until that time has passed. It is skipped entirely when "UseDelay" is false.
 */
using UnityEngine;

public class Delay : BTAction
{
    public string DelayName;
    
    private float _timer;
    private float _current = -1.0f;

    public override ActionResult Process()
    {
        if (!blackboard.GetValue<bool>("UseDelay"))
        {
            return ActionResult.Success;
        }

        // A negative _current means no wait is in progress, so the duration is read once, at the
        // start of each wait.
        if (_current < 0.0f)
        {
            _current = blackboard.GetValue<float>(DelayName);
        }
        
        _timer += Time.deltaTime;

        if (_timer >= _current)
        {
            // Resets so the next call starts a fresh wait.
            _current = -1.0f;
            _timer = 0.0f;
            return ActionResult.Success;
        }

        return ActionResult.Running;
    }
}
