/*
 * Every physics step, scales the Rigidbody's velocity down to VelocityClamp when its speed exceeds
 * it, keeping the direction.
 */
using UnityEngine;

/// <summary>
/// Caps the car's speed at VelocityClamp.
/// </summary>
public class VelocityLimit : MonoBehaviour
{
    public float VelocityClamp = 10f;

    private Rigidbody _body;

    private void Awake()
    {
        _body = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        if (_body.velocity.magnitude > VelocityClamp)
        {
            // Example: (6, 8, 0) has speed 10; with a clamp of 5 it becomes (3, 4, 0).
            _body.velocity = _body.velocity.normalized * VelocityClamp;
        }
    }
}
