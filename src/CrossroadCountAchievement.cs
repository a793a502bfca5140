/*
 * Counts crossed intersections reported by achievement events in PlayerPrefs under an Id-specific
 * key. The achievement completes when the count reaches the required number.
 */
using UnityEngine;

public class CrossroadCountAchievement : GameAchievement
{
    private int _requiredCount;


    public CrossroadCountAchievement(int requiredCount, string id, Sprite icon)
        : base(id, icon)
    {
        Description = requiredCount + " crossed intersections";
        _requiredCount = requiredCount;
        AchievementEvents.Instance.CrossroadCrossed += CrossroadCrossed;
    }


    private int MadeCount
    {
        get { return PlayerPrefs.GetInt("Achievements." + Id + ".Count", 0); }
        set { PlayerPrefs.SetInt("Achievements." + Id + ".Count", value); }
    }


    private void CrossroadCrossed()
    {
        if (Completed)
        {
            return;
        }

        // With 10 required, a stored 9 becomes 10 here and completes on this crossing.
        MadeCount++;
        if (MadeCount >= _requiredCount)
        {
            Complete();
        }
    }
}
