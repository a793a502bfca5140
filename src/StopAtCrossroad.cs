/*
 * When a trigger tagged Stoper is entered, flags the car as stopped and brakes it through
 * components on the same object.
 */
using UnityEngine;

public class StopAtCrossroad : MonoBehaviour
{
    private const string StopTag = "Stoper";

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == StopTag)
        {
            GetComponent<WheelTorque>().CarStoped = true;
            GetComponent<BrakeWheelTorque>().Process();
        }
    }
}
