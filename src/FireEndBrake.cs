using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The car stops braking: clears the blackboard "Stop" and tells the object's IEndBrakeHandlers.
/// </summary>
public class FireEndBrake : BTAction
{
    public override ActionResult Process()
    {
        blackboard.SetValue("Stop", false);
        ExecuteEvents.Execute<IEndBrakeHandler>(gameObject, null, (handler, data) => handler.OnEndBrake());
        return ActionResult.Success;
    }
}
