/*
 * Completes when the river trigger event fires; the Completed check stops later triggers from
 * completing it again.
 */
using UnityEngine;

public class FlyToRiverAchievement : GameAchievement
{
    public FlyToRiverAchievement(string id, Sprite icon)
        : base(id, icon)
    {
        Description = "Car flew into the river";
        AchievementEvents.Instance.RiverTrigger += () =>
        {
            if (!Completed)
            {
                Complete();
            }
        };
    }
}
