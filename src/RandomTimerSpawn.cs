/*
 * While enabled, sends ISpawn.OnSpawn with the Prefab name to this GameObject after random waits,
 * each spawn starting the next wait. A FirstSpawnMin of -1 means the first wait also uses Min to
 * Max.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class RandomTimerSpawn : MonoBehaviour {
    public string Prefab;
    public float Min, Max;
    public float FirstSpawnMin = -1;
    public float FirstSpawnMax = -1;
    void OnEnable() {
        if (FirstSpawnMin == -1) {
            StartCoroutine(Spawn(Random.Range(Min, Max)));
        } else {
            StartCoroutine(Spawn(Random.Range(FirstSpawnMin, FirstSpawnMax)));
        }
    }

    IEnumerator Spawn(float time) {
        yield return new WaitForSeconds(time);

        ExecuteEvents.Execute<ISpawn>(gameObject, null, (i, d) => i.OnSpawn(Prefab));

        StartCoroutine(Spawn(Random.Range(Min, Max)));
    }
}
