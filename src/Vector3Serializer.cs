/*
 * Stores a Vector3 as comma-separated x,y,z text and parses it back.
 */
using UnityEngine;

public class Vector3Serializer : IValueSerializer
{
	public Vector3Serializer ()
	{
	}
	
	public string Serialize (object value)
	{
		var vector = (Vector3)value;
		
		// Invariant culture keeps the decimal point a dot, so the comma only separates components;
		// e.g. (1.5,0,-2) becomes "1.5,0,-2".
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", vector.x, vector.y, vector.z);
	}
	
	public object Deserialize (string value)
	{
		var components = value.Split(',');
		return new Vector3(
			float.Parse(components[0], System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(components[1], System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(components[2], System.Globalization.CultureInfo.InvariantCulture)
		);
	}
}
