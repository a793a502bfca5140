/*
 * Stops the first behaviour tree whose XML tree name matches "TreeToStop", or stops every tree in
 * trees when no name is set.
 */
using BehaviourTrees;
using UnityEngine;

public class StopExecution : BTAction
{

    public override ActionResult Process()
    {
        string treeToStop = blackboard.GetValue<string>("TreeToStop");
        if (treeToStop != null)
        {
            foreach (BehaviourTree tree in trees)
            {
                // Each tree is cast to XmlBehaviorTree so its XML name can be compared.
                if (((XmlBehaviorTree) tree).XmlTree.name == treeToStop)
                {
                    tree.StopExecution();
                    break;
                }
            }
        }
        else
        {
            foreach (BehaviourTree tree in trees)
            {
                tree.StopExecution();
            }
        }
        return ActionResult.Success;
    }
}
