/*
 * Succeeds while the sibling CarInput reports IsSteerRight; the component is looked up on every
 * call.
 */
using UnityEngine;

public class IfSwipeRight : BTAction
{
    public override ActionResult Process()
    {
        return GetComponent<CarInput>().IsSteerRight ? ActionResult.Success : ActionResult.Fail;
    }
}
