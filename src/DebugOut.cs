/*
 * Logs Text to the Unity console and always succeeds.
 */
using UnityEngine;

public class DebugOut : BTAction
{
    public string Text;

    public override ActionResult Process()
    {
        Debug.Log(Text);
        return ActionResult.Success;
    }
}
