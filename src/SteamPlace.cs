/*
 * Creates one steam prefab instance on Awake and places it at this object's origin.
 */
using UnityEngine;

public class SteamPlace : MonoBehaviour
{
    [SerializeField] GameObject SteamPrefab;

    void Awake()
    {
        var steam = Instantiate(SteamPrefab);
        steam.transform.parent = transform;
        steam.transform.localPosition = Vector3.zero;
    }
}
