/// <summary>
/// Contract for objects that are handed a SpawnParameters value through OnSpawn.
/// </summary>
public interface ISpawnParametersReciever
{
    void OnSpawn(SpawnParameters parameters);
}
