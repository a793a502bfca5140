using System.Linq;

/// <summary>
/// The parameters an object was spawned with.
/// </summary>
public class SpawnParameters
{
    public readonly ISpawnParameter[] Parameters;

    public SpawnParameters(params ISpawnParameter[] parameters)
    {
        Parameters = parameters;
    }

    /// <summary>
    /// The parameters of spawnParameters followed by otherParameters.
    /// </summary>
    public SpawnParameters(SpawnParameters spawnParameters, params ISpawnParameter[] otherParameters)
    {
        Parameters = spawnParameters.Parameters.Concat(otherParameters).ToArray();
    }
}
