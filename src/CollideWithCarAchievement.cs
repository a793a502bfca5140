/*
 * Counts crashes into one chosen CarType, persisted in PlayerPrefs under an Id-specific key. The
 * achievement completes when the stored count reaches the required number.
 */
using UnityEngine;

public class CollideWithCarAchievement : GameAchievement
{
    private CarType _carType;
    private int _requiredCount;


    public CollideWithCarAchievement(int requiredCount, CarType requiredCarType, string id, Sprite icon)
        : base(id, icon)
    {
        Description = requiredCount + " crashes into the " + requiredCarType;
        _requiredCount = requiredCount;
        _carType = requiredCarType;
        AchievementEvents.Instance.CarCrash += CarCrash;
    }


    private int MadeCount
    {
        get { return PlayerPrefs.GetInt("Achievements." + Id + ".Count", 0); }
        set { PlayerPrefs.SetInt("Achievements." + Id + ".Count", value); }
    }


    private void CarCrash(CarType carType)
    {
        // Crashes with other car types are ignored, and nothing is counted after completion.
        if (Completed || carType != _carType)
        {
            return;
        }

        // The increment goes through PlayerPrefs, so progress survives restarts; with 3 required,
        // the third matching crash completes.
        MadeCount++;
        if (MadeCount >= _requiredCount)
        {
            Complete();
        }
    }
}
