/// <summary>
/// Returns the node's text value unchanged as the value to use.
/// </summary>
public class SetStringNode : BlackboardValueNode
{
    public SetStringNode() : base()
    {
    }

    protected override object ConvertValue(string value)
    {
        return value;
    }
}
