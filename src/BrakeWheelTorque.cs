/*
 * Brakes every assigned wheel: it sets brake torque scaled by BrakePower, cuts motor torque and
 * sets forward friction stiffness to BrakePower. It then plays a slow-down sound unless collision
 * contacts are stored on the blackboard.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrakeWheelTorque : BTAction
{
    public List<WheelCollider> wheels;
    public float BrakePower = 1.0f;

    public override ActionResult Process()
    {
        // Fails when there is nothing to brake; null entries are skipped below.
        if (wheels == null || wheels.Count == 0)
        {
            return ActionResult.Fail;
        }

        foreach (WheelCollider wheel in wheels)
        {
            if (wheel == null)
            {
                continue;
            }
            // With BrakePower 1 the torque is 1000; at 0.5 it is 500.
            wheel.brakeTorque = 1000.0f * BrakePower;
            wheel.motorTorque = 0.0f;

            // WheelFrictionCurve is a struct, so it is copied, changed and assigned back.
            WheelFrictionCurve forwardFriction = wheel.forwardFriction;
            forwardFriction.stiffness = BrakePower;
            wheel.forwardFriction = forwardFriction;
        }

        MainCarSounds sound = GetComponent<MainCarSounds>();
        if (sound != null && blackboard.GetValue("Contacts") == null)
        {
            sound.PlaySlowDown();
        }

        return ActionResult.Success;
    }
}
