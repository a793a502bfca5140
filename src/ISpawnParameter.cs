/// <summary>
/// Marker for the values sent with a spawned object (SpawnParametersExtension).
/// </summary>
public interface ISpawnParameter
{
}
