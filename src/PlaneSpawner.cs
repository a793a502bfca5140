/*
 * Spawns either a Santa or a plane prefab after a random delay between Min and Max, then
 * reschedules itself through Invoke, so spawning repeats for as long as the component runs.
 */
using UnityEngine;

public class PlaneSpawner : MonoBehaviour
{
    public Transform[] SpawnPositions;
    public GameObject PlanePrefab;
    public GameObject SantaPrefab;
    public float SantaChance; // 0 to 1 probablilities
    public float Min; // Here min max  floats are used for the time intervals
    public float Max;

    private void Start()
    {
        Invoke("Spawn", Random.Range(Min, Max));
    }

    private void Spawn()
    {
        // With SantaChance 0.25, a roll of 0.1 spawns Santa and a roll of 0.6 spawns a plane.
        bool spawnSanta = Random.Range(0f, 1f) < SantaChance;

        if (spawnSanta)
        {
            SpawnSanta();
        }
        else
        {
            SpawnPlane();
        }
        Invoke("Spawn", Random.Range(Min, Max));

    }

    private void SpawnSanta()
    {
        // Santa always uses the first spawn position, while planes pick one at random.
        Instantiate(SantaPrefab, SpawnPositions[0].position, SpawnPositions[0].rotation);
    }

    private void SpawnPlane()
    {
        // The integer overload excludes its maximum, so the index stays inside the array.
        int randomPosition = Random.Range(0, SpawnPositions.Length);
        Transform spawnPosition = SpawnPositions[randomPosition];

        Instantiate(PlanePrefab, spawnPosition.position, spawnPosition.rotation);
    }
}
