/*
 * Converts the node's text value to an int; "2.5" or an empty string throws.
 */
using System;

public class SetIntNode : BlackboardValueNode
{
    public SetIntNode() : base()
    {
    }

    protected override object ConvertValue(string value)
    {
        return Convert.ChangeType(value, TypeCode.Int32);
    }
}
