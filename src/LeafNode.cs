using System;
using System.Xml.Serialization;

/// <summary>
/// Runs the action component whose type name is Action.
/// </summary>
[Serializable]
public class LeafNode : Node
{
    [XmlAttribute("Action")]
    public string Action;

    public LeafNode() { }

    /// <summary>
    /// An action name the tree does not know fails.
    /// </summary>
    public override ActionResult ProcessNode()
    {
        IBehaviourAction action = Tree.GetAction(Action);
        if (action == null) { return ActionResult.Fail; }

        return action.Process();
    }

    protected override void CopyImpl(Node copyable, Node copy)
    {
        ((LeafNode)copy).Action = ((LeafNode)copyable).Action;
        base.CopyImpl(copyable, copy);
    }
}
