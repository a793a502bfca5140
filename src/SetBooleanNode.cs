/*
 * Converts the node's text value to a bool, such as "true" or "False".
 */
using System;

public class SetBooleanNode : BlackboardValueNode
{
    public SetBooleanNode() : base()
    {
    }

    protected override object ConvertValue(string value)
    {
        // Convert.ChangeType throws FormatException for text other than true or false, in any
        // case.
        return Convert.ChangeType(value, TypeCode.Boolean);
    }
}
