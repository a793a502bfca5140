/*
 * Converts the node's text value to a float, such as "1.5".
 */
using System;


public class SetFloatNode : BlackboardValueNode
{
    public SetFloatNode() : base()
    {
    }

    protected override object ConvertValue(string value)
    {
        // Parsing uses the current culture, so the decimal separator depends on system settings.
        return Convert.ChangeType(value, TypeCode.Single);
    }
}
