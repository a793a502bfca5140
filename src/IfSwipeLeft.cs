/*
 * Succeeds while the sibling CarInput reports IsSteerLeft; the component is looked up on every
 * call.
 */
using UnityEngine;

public class IfSwipeLeft : BTAction
{
    public override ActionResult Process()
    {
        return GetComponent<CarInput>().IsSteerLeft ? ActionResult.Success : ActionResult.Fail;
    }
}
