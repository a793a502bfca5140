/*
 * Decorator that runs its first child and reports Success unless the child is still Running. With
 * no children it returns Success.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class SucceederNode : Node
{
    public SucceederNode() { }

    public override ActionResult ProcessNode()
    {
        if(Children == null || Children.Count == 0) { return ActionResult.Success; }

        var result = Children[0].ProcessNode();
        if(result == ActionResult.Running) { return ActionResult.Running; }
        return ActionResult.Success;
    }
}
