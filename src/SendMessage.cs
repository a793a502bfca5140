/*
 * Invokes the method named by the blackboard "Message" on this object's components, and on its
 * children too when Broadcast is set. A missing receiver is ignored, and the action always
 * succeeds.
 */
using UnityEngine;

public class SendMessage : BTAction
{

    public bool Broadcast = false;
    
    public override ActionResult Process()
    {
        if (Broadcast)
        {
            BroadcastMessage(blackboard.GetValue<string>("Message"), SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessage(blackboard.GetValue<string>("Message"), SendMessageOptions.DontRequireReceiver);
        }
        return ActionResult.Success;
    }
}
