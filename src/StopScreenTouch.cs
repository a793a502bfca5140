/*
 * Succeeds when the CarInput component reports IsStartCar, and fails otherwise.
 */
using UnityEngine;

public class StopScreenTouch : BTAction
{
    public override ActionResult Process()
    {
        return GetComponent<CarInput>().IsStartCar ? ActionResult.Success : ActionResult.Fail;
    }
}
