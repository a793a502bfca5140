/// <summary>
/// Passes strings through unchanged; Serialize casts, so non-string values throw
/// InvalidCastException.
/// </summary>
public class StringSerializer : IValueSerializer
{
	public StringSerializer ()
	{
	}
	
	public string Serialize (object value)
	{
		return (string)value;
	}
	
	public object Deserialize (string value)
	{
		return value;
	}
}
