/*
 * Base for tree nodes that store a fixed value on their tree's blackboard. Key and Value come from
 * XML attributes as strings, and each derived node's ConvertValue turns Value into the typed
 * object stored under Key.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// Writes Value, converted by the derived node, to the blackboard under Key.
/// </summary>
[Serializable]
public abstract class BlackboardValueNode : Node
{
    [XmlAttribute("Key")]
    public string Key;

    [XmlAttribute("Value")]
    public string Value;

    /// <summary>
    /// Public parameterless constructor, which XmlSerializer needs to create the node.
    /// </summary>
    public BlackboardValueNode() { }

    protected abstract object ConvertValue(string value);

    /// <summary>
    /// Converts Value anew on every call and always returns Success; an exception from the
    /// conversion escapes.
    /// </summary>
    public override ActionResult ProcessNode()
    {
        Tree.GetBlackboard().SetValue(Key, ConvertValue(Value));
        return ActionResult.Success;
    }

    /// <summary>
    /// Both nodes must be BlackboardValueNode, or the casts throw.
    /// </summary>
    protected override void CopyImpl(Node copyable, Node copy)
    {
        BlackboardValueNode source = (BlackboardValueNode)copyable;
        BlackboardValueNode target = (BlackboardValueNode)copy;
        target.Key = source.Key;
        target.Value = source.Value;
        base.CopyImpl(copyable, copy);
    }
}
