/// <summary>
/// Turns ints into strings and back; Deserialize throws on text outside Int32 range or format.
/// </summary>
public class IntSerializer : IValueSerializer
{
	public IntSerializer ()
	{
	}
	
	public string Serialize (object value)
	{	
		return (string)System.Convert.ChangeType(value, System.TypeCode.String);
	}
	
	public object Deserialize (string value)
	{
		return System.Convert.ChangeType(value, System.TypeCode.Int32);
	}
}
