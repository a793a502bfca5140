using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a car's wheels with the engine power on the blackboard ("Speed") unless the car is held
/// (CarStoped: while braking, or stopped at a crossroad). When braking ends the brakes are released
/// and a car slower than StartPower is pushed off at StartPower.
/// </summary>
public class WheelTorque : MonoBehaviour, IStartBrakeHandler, IEndBrakeHandler
{
    public List<WheelCollider> Wheels;
    public float StartPower;
    public bool CarStoped;

    /// <summary>
    /// What kind of car this is; the main car's crash into it is counted by kind.
    /// </summary>
    public CarType CarType;

    private Blackboard _blackboard;
    private Rigidbody _body;

    private void Awake()
    {
        _blackboard = GetComponent<Blackboard>();
        _body = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        float power = CarStoped ? 0f : _blackboard.GetValue<float>("Speed");
        foreach (WheelCollider wheel in Wheels)
        {
            wheel.motorTorque = power;
        }
    }

    public void OnStartBrake()
    {
        CarStoped = true;
    }

    public void OnEndBrake()
    {
        CarStoped = false;
        foreach (WheelCollider wheel in Wheels)
        {
            wheel.brakeTorque = 0f;
        }

        Vector3 forward = transform.rotation * Vector3.forward;
        if (Vector3.Dot(_body.velocity, forward) < StartPower)
        {
            _body.velocity = forward * StartPower;
        }
    }
}
