/*
 * Converts the node's text value to a KeyCode member by name, such as "Space".
 */
using System;
using UnityEngine;

public class SetKeyCodeNode : BlackboardValueNode
{
    public SetKeyCodeNode() : base()
    {
    }

    protected override object ConvertValue(string value)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for unknown names.
        return Enum.Parse(typeof(KeyCode), value);
    }
}
