/*
 * Selector that tries children in order and stops at the first one that doesn't fail. Failing
 * children are skipped. Running saves the index and makes this node the tree's current node, so
 * the next Execute resumes at that child without re-running earlier ones. Success clears the
 * tree's current node and resets the index.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class SelectNode : Node
{
    private int _executionIndex = 0;

    public SelectNode() { }

    public override ActionResult ProcessNode()
    {
        if (Children != null)
        {
            for (int i = _executionIndex; i < Children.Count; i++)
            {
                var child = Children[i];

                var result = child.ProcessNode();

                if (result == ActionResult.Fail)
                {
                    continue;
                }
               
                if (result == ActionResult.Running)
                {
                    // The next BehaviourTree.Execute starts from this node instead of Root.
                    Tree.CurrentNode = this;
                    _executionIndex = i;
                    return ActionResult.Running;
                }
                
                // Clearing it makes the next Execute start over from Root.
                Tree.CurrentNode = null;
                _executionIndex = 0;
                return ActionResult.Success;
                
            }
        }
        // Reached when every child fails, or with no children at all.
        _executionIndex = 0;
        return ActionResult.Fail;
    }

    public override void Restart()
    {
        _executionIndex = 0;
        base.Restart();
    }
}
