/*
 * Succeeds while the key stored as "Key" on the blackboard is held down, checked on each call.
 */
using UnityEngine;

public class KeyDetector : BTAction
{
    public override ActionResult Process()
    {
        KeyCode key = blackboard.GetValue<KeyCode>("Key");
        if (Input.GetKey(key))
        {
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }
}
