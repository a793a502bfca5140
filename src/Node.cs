using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace BehaviourTrees
{
}

/// <summary>
/// Base of every behaviour-tree node. The XML holds the nodes and their Children; the tree link
/// is set after loading.
/// </summary>
[Serializable]
public abstract class Node
{
    /// <summary>
    /// Empty for leaves; XML without a Children element keeps it so.
    /// </summary>
    public List<Node> Children = new List<Node>();

    /// <summary>
    /// Layout saved with the XML; Organize writes it.
    /// </summary>
    public Rect xmlRect;

    [XmlIgnore]
    public Rect rect;

    [XmlIgnore]
    public BehaviourTree Tree;

    public Node() { }

    public abstract ActionResult ProcessNode();

    public virtual void Restart()
    {
        if (Children != null)
        {
            foreach (Node child in Children)
            {
                child.Restart();
            }
        }
    }

    /// <summary>
    /// Deep copy of the subtree, so each tree keeps its own node state.
    /// </summary>
    public Node Copy()
    {
        Node copy = (Node)Activator.CreateInstance(GetType());
        CopyImpl(this, copy);
        return copy;
    }

    protected virtual void CopyImpl(Node copyable, Node copy)
    {
        copy.xmlRect = copyable.xmlRect;
        copy.rect = copyable.rect;
        foreach (Node child in copyable.Children)
        {
            copy.Children.Add(child.Copy());
        }
    }
}
