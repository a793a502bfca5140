using UnityEngine;

/// <summary>
/// Keeps the parameters the object was last spawned with.
/// </summary>
public class SpawnParametersHolder : MonoBehaviour, ISpawnParametersReciever
{
    public SpawnParameters Parameters { get; private set; }

    public void OnSpawn(SpawnParameters parameters)
    {
        Parameters = parameters;
    }
}
