/// <summary>
/// Turns objects into strings and back through a matching pair of methods.
/// </summary>
public interface IValueSerializer
{
	string Serialize(object value);
	object Deserialize(string value);
}
