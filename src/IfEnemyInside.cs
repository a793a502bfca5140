/*
 * Succeeds while the assigned Trigger reports an object inside. Fails when there is no Sensor or
 * the trigger is empty.
 */
using UnityEngine;

public class IfEnemyInside : BTAction
{
    public Trigger Sensor;

    public override ActionResult Process()
    {
        if (Sensor == null)
        {
            return ActionResult.Fail;
        }

        if (Sensor.IsObjectInside())
        {
            return ActionResult.Success;
        }
        
        return ActionResult.Fail;
    }
}
