/*
 * Drives a steam particle effect from the world z velocity of the parent's rigidbody, which is
 * found once in Start.
 */
using UnityEngine;

public class SteamController : MonoBehaviour
{
    Rigidbody _body;
    ParticleSystem _steam;

    void Start()
    {
        _body = transform.parent.GetComponent<Rigidbody>();
        _steam = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        // For example, 8.5 gives t of 0.5, so start speed is 0.25 and rate is 16; Lerp clamps t to
        // 0..1.
        var value = _body.velocity.z / 17f;
        var main = _steam.main;
        main.startSpeed = Mathf.Lerp(0, .5f, value);
        var em = _steam.emission;
        em.rateOverTime = Mathf.Lerp(12f, 20f, value);
    }
}
