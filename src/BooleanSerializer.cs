/// <summary>
/// Turns booleans into strings and back; Deserialize accepts only text Boolean.Parse reads, such as
/// "True" or "false".
/// </summary>
public class BooleanSerializer : IValueSerializer
{
	public BooleanSerializer ()
	{

	}
	
	public string Serialize (object value)
	{
		return (string)System.Convert.ChangeType(value, System.TypeCode.String);
	}
	
	public object Deserialize (string value)
	{
		return System.Convert.ChangeType(value, System.TypeCode.Boolean);
	}
}
