/*
 * BehaviourTree whose Root is read from an XML TextAsset with XmlSerializer. In play mode, the
 * first tree built from an asset name is cached in a static dictionary. Later instances receive a
 * Copy of that cached tree instead of parsing the text again. Every node built or copied is walked
 * by initNode so that its Tree points to this component. Organize lays out editor rectangles for
 * the nodes by depth and sibling order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.IO;

public class XmlBehaviorTree : BehaviourTree
{
    public TextAsset XmlTree;

    public XmlBehaviorTree() : base()
    {

    }

    /// <summary>
    /// Static and keyed by asset name alone, so all instances share it, and two assets with the
    /// same name share one entry.
    /// </summary>
    private static Dictionary<string, Node> _loaded = new Dictionary<string, Node>();

    public override Node CreateTree()
    {
        if (XmlTree == null) { return null; }

        // Outside play mode the cache is neither read nor filled, so every build reparses the
        // text.
        if(Application.isPlaying)
        {
            Node loaded = null;
            if (_loaded.TryGetValue(XmlTree.name, out loaded))
            {
                // The copy must be re-linked, since the cached nodes still point at the tree that
                // first built them.
                Node copy = loaded.Copy();
                initNode(copy);
                return copy;
            }
        }

        XmlSerializer serializer = getSerializer();
        Node node = (Node)serializer.Deserialize(new StringReader(XmlTree.text));
        initNode(node);
        if (Application.isPlaying && !_loaded.ContainsKey(XmlTree.name))
        {
            // The cached node is also returned below, so the first instance runs on the cached
            // object itself.
            _loaded.Add(XmlTree.name, node);
        }

        return node;
    }

    private XmlSerializer getSerializer()
    {
        // Derived node types must be listed so their XML elements can be deserialized; a Node
        // subclass missing from this list can't appear in the file.
        return new XmlSerializer(typeof(Node), new Type[]
                {
                    typeof(BlackboardValueNode), typeof(InverterNode), typeof(LeafNode), typeof(RepeatNode),
                    typeof(RepeatUntilFailNode), typeof(SelectNode), typeof(SequenceNode), typeof(SucceederNode),
                    typeof(SetIntNode), typeof(SetFloatNode), typeof(SetBooleanNode), typeof(SetStringNode),
                    typeof(SetKeyCodeNode), typeof(SetVector3Node), typeof(BehaviourTreeNode)
                });
    }

    /// <summary>
    /// Recursively sets Tree on every node, which SelectNode and SequenceNode need when they set
    /// CurrentNode.
    /// </summary>
    private void initNode(Node node)
    {
        node.Tree = this;
        if(node.Children != null)
        {
            foreach(Node child in node.Children)
            {
                initNode(child);
            }
        }
    }

    public void Organize()
    {
        OrganizeNodePosition(Root, 0, 0);
    }

    /// <summary>
    /// Places a node at x = depth*150+20 and y = height+50, then lays out its children below it. It
    /// returns the vertical offset reached. For a root with two leaf children, the first child gets
    /// y 50 and 70 is added. The second child gets y 120 and 20 is added, so the root returns 90.
    /// </summary>
    private int OrganizeNodePosition(Node node, int depth, int height)
    {
        node.xmlRect.x = depth * 150 + 20;
        node.xmlRect.y = height + 50;
        // Copies xmlRect into rect so both hold the same position and size.
        node.rect = new Rect
        {
            x = node.xmlRect.x, y = node.xmlRect.y,
            width = node.xmlRect.width, height = node.xmlRect.height
        };

        int result = height;
        for(int i = 0; i < node.Children.Count; i++)
        {
            result = OrganizeNodePosition(node.Children[i], depth + 1, result);
            if(i != node.Children.Count - 1)
            {
                result += 70;
            }
            else
            {
                result += 20;
            }
        }

        return result;
    }
}
