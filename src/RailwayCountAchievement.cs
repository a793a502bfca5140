/*
 * Counts railway crossings reported by achievement events in PlayerPrefs under an Id-specific key.
 * The achievement completes when the stored count reaches the required number.
 */
using UnityEngine;

public class RailwayCountAchievement : GameAchievement
{
    private int _requiredCount;


    public RailwayCountAchievement(int requiredCount, string id, Sprite icon)
        : base(id, icon)
    {
        Description = requiredCount + " crossed railroad lanes without pressing the brake pedal";
        _requiredCount = requiredCount;
        AchievementEvents.Instance.RailwayCrossed += RailwayCrossed;
    }


    private int MadeCount
    {
        get { return PlayerPrefs.GetInt("Achievements." + Id + ".Count", 0); }
        set { PlayerPrefs.SetInt("Achievements." + Id + ".Count", value); }
    }


    private void RailwayCrossed()
    {
        if (Completed)
        {
            return;
        }

        // With 5 required, a stored 4 becomes 5 here and completes on this crossing; counting
        // stops after completion.
        MadeCount++;
        if (MadeCount >= _requiredCount)
        {
            Complete();
        }
    }
}
