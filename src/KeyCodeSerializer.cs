/*
 * Stores Unity KeyCode values by their enum names and reads them back with Enum.Parse.
 */
using UnityEngine;

public class KeyCodeSerializer : IValueSerializer
{
	public KeyCodeSerializer ()
	{
	}
	
	public string Serialize (object value)
	{
		return value.ToString();
	}
	
	public object Deserialize (string value)
	{
		// Enum.Parse is case-sensitive here and throws on a name KeyCode lacks.
		return System.Enum.Parse(typeof(KeyCode), value);
	}
}
