using UnityEngine;

/// <summary>
/// The main car's body (MainCar.RigidBody). Hitting a traffic car (tag Enemy) during the run
/// crashes it, counted by that car's CarType (its WheelTorque), unless DisableCollisionTrigger is
/// set. The zones it enters are told to the achievements by their object's name: "Crossroad",
/// "Railway", "River".
/// </summary>
public class CarLogicBody : MonoBehaviour
{
    /// <summary>
    /// Set while the car drives through traffic (PEMainCarMovesThroughCars).
    /// </summary>
    public bool DisableCollisionTrigger;

    private void OnCollisionEnter(Collision collision)
    {
        if (DisableCollisionTrigger || !GameStateEvents.Instance.IsGameStarted ||
            collision.gameObject.tag != SRTags.Enemy)
        {
            return;
        }

        AchievementEvents.Instance.FireCarCrash(collision.gameObject.transform.GetComponentInParent<WheelTorque>().CarType);
        GameStateEvents.Instance.FireGameOver(CrashReason.CarAccident.ToString());
    }

    private void OnTriggerEnter(Collider other)
    {
        switch (other.name)
        {
            case "Crossroad":
                AchievementEvents.Instance.FireCrossroadCrossed();
                break;
            case "Railway":
                AchievementEvents.Instance.FireRailwayCrossed();
                break;
            case "River":
                AchievementEvents.Instance.FireRiverTrigger();
                break;
        }
    }
}
