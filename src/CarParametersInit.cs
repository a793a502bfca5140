/*
 * On Awake, replaces four tuning values on this car with the ones saved in PlayerPrefs. Keys are
 * this GameObject's name plus a suffix, and the current value is the default when nothing is
 * saved.
 */
using UnityEngine;

public class CarParametersInit : MonoBehaviour
{
    private void Awake()
    {
        VelocityLimit limiter = GetComponent<VelocityLimit>();
        WheelTorque torque = GetComponent<WheelTorque>();
        Blackboard blackboard = GetComponent<Blackboard>();
        BrakeWheelTorque brakeTorque = GetComponent<BrakeWheelTorque>();
  
        limiter.VelocityClamp = PlayerPrefs.GetFloat(name + "_MaxSpeed", limiter.VelocityClamp);
        torque.StartPower = PlayerPrefs.GetFloat(name + "_StartSpeed", torque.StartPower);
        // Engine power lives on the Blackboard as the float "Speed"; if the key is absent,
        // GetValue gives 0 as the default.
        blackboard.SetValue<float>("Speed", PlayerPrefs.GetFloat(name + "_EnginePower", blackboard.GetValue<float>("Speed")));
        brakeTorque.BrakePower = PlayerPrefs.GetFloat(name + "_BrakePower", brakeTorque.BrakePower);
    }
}
