/*
 * Completes the achievement once the main car is lying upside down, checked on each achievement
 * update tick.
 */
using UnityEngine;

public class CarFlipAchievement : GameAchievement
{
    public CarFlipAchievement(string id, Sprite icon)
        : base(id, icon)
    {
        Description = "Vehicle overturned";
        AchievementEvents.Instance.Updated += Update;
    }


    private void Update()
    {
        if (Completed || MainCar.Instance == null)
        {
            return;
        }

        // The car's up vector must be within 5 degrees of world down, so a car resting on its side
        // (90 degrees) does not count.
        if (Vector3.Angle(MainCar.Instance.RigidBody.up, Vector3.down) < 5f)
        {
            Complete();
        }
    }
}
