/*
 * Stores Obj's X plus Size times "Direction" as "NextPos", then broadcasts UpdateState to this
 * object and its children.
 */
using UnityEngine;

public class SelectNextPos : BTAction
{
    public Transform Obj;
    public float Size;
    
        public override ActionResult Process()
    {
        float dir = blackboard.GetValue<float>("Direction");
        blackboard.SetValue<float>("NextPos", Obj.position.x + Size * dir);

        BroadcastMessage("UpdateState"); 
        return ActionResult.Success;
    }
}
