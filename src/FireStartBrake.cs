using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The car starts braking: sets the blackboard "Stop" that StopForce reads and tells the object's
/// IStartBrakeHandlers.
/// </summary>
public class FireStartBrake : BTAction
{
    public override ActionResult Process()
    {
        blackboard.SetValue("Stop", true);
        ExecuteEvents.Execute<IStartBrakeHandler>(gameObject, null, (handler, data) => handler.OnStartBrake());
        return ActionResult.Success;
    }
}
