/*
 * Decorator that runs only its first child. It turns Fail into Success and Success into Fail, and
 * passes Running through. With no children it returns Fail.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class InverterNode : Node
{
    public InverterNode() { }

    public override ActionResult ProcessNode()
    {
        if(Children == null || Children.Count == 0) { return ActionResult.Fail; }

        var result = Children[0].ProcessNode();
        if(result == ActionResult.Running) { return ActionResult.Running; }

        if(result == ActionResult.Fail) { return ActionResult.Success; }

        return ActionResult.Fail;
    }    
}
