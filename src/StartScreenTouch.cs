/*
 * Succeeds when the CarInput component reports IsStopCar, and fails otherwise.
 */
using UnityEngine;

public class StartScreenTouch : BTAction
{
    public override ActionResult Process()
    {
        
        return GetComponent<CarInput>().IsStopCar ? ActionResult.Success : ActionResult.Fail;
    }
}
