/*
 * Extension methods that find every ISpawnParametersReciever on a GameObject and its children and
 * call OnSpawn on each one. The second overload combines an existing SpawnParameters set with
 * extra parameters before delivering them.
 */
using UnityEngine;

public static class SpawnParametersExtension
{
    public static void SendSpawnParameters(this GameObject go, params ISpawnParameter[] parameters)
    {
        ISpawnParametersReciever[] spawnParametersRecievers = go.GetComponentsInChildren<ISpawnParametersReciever>();

        foreach (ISpawnParametersReciever spawnParametersReciever in spawnParametersRecievers)
        {
            // A new SpawnParameters is built inside the loop, so each receiver gets its own
            // instance.
            spawnParametersReciever.OnSpawn(new SpawnParameters(parameters));
        }
    }

    public static void SendSpawnParameters(this GameObject go, SpawnParameters spawnParameters, params ISpawnParameter[] otherParameters)
    {
        ISpawnParametersReciever[] spawnParametersRecievers = go.GetComponentsInChildren<ISpawnParametersReciever>();

        foreach (ISpawnParametersReciever spawnParametersReciever in spawnParametersRecievers)
        {
            spawnParametersReciever.OnSpawn(new SpawnParameters(spawnParameters, otherParameters));
        }
    }
}
