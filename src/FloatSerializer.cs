/// <summary>
/// Turns floats into strings and back with Convert.ChangeType, which uses the current culture's
/// number format both ways.
/// </summary>
public class FloatSerializer : IValueSerializer
{
	public FloatSerializer ()
	{
	}
	
	public string Serialize (object value)
	{
		return (string)System.Convert.ChangeType(value, System.TypeCode.String);
	}
	
	public object Deserialize (string value)
	{
		return System.Convert.ChangeType(value, System.TypeCode.Single);
	}
}
