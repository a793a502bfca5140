/*
 * Publishes the player's GameObject as a static Instance set in Awake; the last player to wake
 * overwrites it.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static GameObject Instance
    {
        get; private set; }

    private void Awake()
    {
        Instance = gameObject;
    }
}
