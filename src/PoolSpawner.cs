using UnityEngine;

/// <summary>
/// Answers ISpawn (RandomTimerSpawn): takes an object from the ObjectPool whose GameObject has the
/// name in the message and places it at this spawner.
/// </summary>
public class PoolSpawner : MonoBehaviour, ISpawn
{
    /// <summary>
    /// Sends DontReactOnChangeLanePrioritySpawnParameter with each spawned car.
    /// </summary>
    public bool DontReactOnChangeLanePriority;

    public void OnSpawn(string prefab)
    {
        ObjectPool pool = GameObject.Find(prefab).GetComponent<ObjectPool>();
        GameObject car = pool.Retain(transform.position, transform.rotation);

        // A full fixed-size pool gives no object, so nothing is spawned this time.
        if (car == null)
        {
            return;
        }

        if (DontReactOnChangeLanePriority)
        {
            car.SendSpawnParameters(new DontReactOnChangeLanePrioritySpawnParameter());
        }
        else
        {
            car.SendSpawnParameters();
        }
    }
}
