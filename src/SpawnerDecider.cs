/*
 * Each time the object is enabled, a coin flip activates only the left or only the right spawners
 * and deactivates the other group.
 */
using UnityEngine;

public class SpawnerDecider : MonoBehaviour
{
    public GameObject[] LeftSpawners;
    public GameObject[] RightSpawners ;

    private void OnEnable()
    {
        // The integer range excludes 2, so 0 and 1 are equally likely.
        bool spawnOnLeft = Random.Range(0, 2) == 0;

        foreach(GameObject rightSpawner in RightSpawners)
        {
            rightSpawner.SetActive(!spawnOnLeft);
        }

        foreach(GameObject leftSpawner in LeftSpawners)
        {
            leftSpawner.SetActive(spawnOnLeft);
        }
    }
}
