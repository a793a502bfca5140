/*
 * Decorator that runs its first child every tick and returns Running until that child fails, then
 * returns Success. With no children it returns Success.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class RepeatUntilFailNode : Node
{
    public RepeatUntilFailNode() { }

    public override ActionResult ProcessNode()
    {
        if(Children == null || Children.Count == 0) { return ActionResult.Success; }

        var result = Children[0].ProcessNode();
        if(result != ActionResult.Fail) { return ActionResult.Running; }

        return ActionResult.Success;
    }
}
