/// <summary>
/// Empty marker type implementing ISpawnParameter; it carries no data beyond its type.
/// </summary>
public class DontReactOnChangeLanePrioritySpawnParameter : ISpawnParameter
{
}
