using System;
using System.Xml.Serialization;

/// <summary>
/// Runs another XmlBehaviorTree of the same object, found by its XML asset name.
/// </summary>
[Serializable]
public class BehaviourTreeNode : Node
{
    [XmlAttribute("TreeName")]
    public string TreeName;

    public BehaviourTreeNode() { }

    public override ActionResult ProcessNode()
    {
        BehaviourTree tree = Tree.FindXmlTree(TreeName);
        if (tree == null) { return ActionResult.Fail; }

        return tree.Execute();
    }

    protected override void CopyImpl(Node copyable, Node copy)
    {
        ((BehaviourTreeNode)copy).TreeName = ((BehaviourTreeNode)copyable).TreeName;
        base.CopyImpl(copyable, copy);
    }
}
