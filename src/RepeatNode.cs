/*
 * Decorator that runs its first child and treats each non-Running result as one completion. After
 * RepeatCount completions it returns the last child result and rearms. A RepeatCount of zero or
 * less means it repeats forever and always returns Running.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class RepeatNode : Node
{
    private int _count;

    private int _repeatCount = -1;
    [XmlAttribute("RepeatCount")]
    public int RepeatCount
    {
        get { return _repeatCount; }
        // Setting the count also refills the remaining counter, so a freshly set or copied node
        // starts a full cycle.
        set { _count = value; _repeatCount = value;}
    }

    public RepeatNode() { }

    public override ActionResult ProcessNode()
    {
        if(Children == null || Children.Count == 0) { return ActionResult.Success; }

        var result = Children[0].ProcessNode();
        // Checked after the child runs, so an endless repeat still ticks its child each time.
        if(_repeatCount <= 0)
        {
            return ActionResult.Running;
        }
        if (result == ActionResult.Running) { return ActionResult.Running; }

        // With RepeatCount 3, the first two completions return Running and the third returns the
        // child's result, then _count goes back to 3.
        _count--;
        if (_count <= 0)
        {
            _count = _repeatCount;
            return result;
        }

        return ActionResult.Running;
    }

    public override void Restart()
    {
        _count = _repeatCount;
        base.Restart();
    }

    protected override void CopyImpl(Node copyable, Node copy)
    {
        RepeatNode rcopyable = (RepeatNode)copyable;
        RepeatNode rcopy = (RepeatNode)copy;
        // Assigns through the property so the copy's remaining counter starts full.
        rcopy.RepeatCount = rcopyable.RepeatCount;

        base.CopyImpl(copyable, copy);
    }
}
