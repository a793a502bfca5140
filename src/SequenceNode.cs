/*
 * Sequence that runs children in order while they succeed and returns the first result that isn't
 * Success. Running saves the index and makes this node the tree's current node, so the next tick
 * resumes at that child. Fail clears the current node and resets. If every child succeeds, or
 * there are none, it resets the index and returns Success.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class SequenceNode : Node
{
    private int _executionIndex = 0;

    public SequenceNode() { }

    public override ActionResult ProcessNode()
    {
        if (Children != null)
        {
            for (int i = _executionIndex; i < Children.Count; i++)
            {
                var child = Children[i];
                var result = child.ProcessNode();
                if (result == ActionResult.Success) { continue; }

                if (result == ActionResult.Running)
                {
                    Tree.CurrentNode = this;
                    _executionIndex = i;
                }
                else
                {
                    Tree.CurrentNode = null;
                    _executionIndex = 0;
                }

                return result;                
            }
        }
        _executionIndex = 0;
        return ActionResult.Success;
    }

    public override void Restart()
    {        
        _executionIndex = 0;
        base.Restart();
    }
}
