/*
 * Completes when the distance covered since the last reset exceeds the required amount. A reset
 * stores the current DistanceManager reading and happens on main car start, on main car stop and
 * on any game state change. The tick compares the live reading against that stored point, and only
 * while the state is Playing.
 */
using UnityEngine;

public class DistanceWithoutBrakeAchievement : GameAchievement
{
    private float _prevBrakeDistance;
    private float _requiredDistance;


    public DistanceWithoutBrakeAchievement(float requiredDistance, string id, Sprite icon)
        : base(id, icon)
    {
        Description = requiredDistance + " km without pressing the brake pedal";
        _requiredDistance = requiredDistance;
        AchievementEvents.Instance.Updated += Update;
        AchievementEvents.Instance.MainCarStart += OnMainCarStart;
        AchievementEvents.Instance.MainCarStop += OnMainCarStop;
        GameStateEvents.Instance.GameStateChanged += OnStateChanged;
    }


    private void Update()
    {
        if (Completed)
        {
            return;
        }

        if (GameStateEvents.Instance.State != GameState.Playing)
        {
            return;
        }

        // The comparison is strict: after a reset at 3.2 with 1 required, completion needs a
        // reading above 4.2.
        if (DistanceManager.Instance.CurrentDistance - _prevBrakeDistance > _requiredDistance)
        {
            Complete();
        }
    }


    /// <summary>
    /// Any state change, including entering Playing, moves the start point, so distance from before
    /// the change is not counted.
    /// </summary>
    private void OnStateChanged(GameState obj)
    {
        ResetDistance();
    }


    private void OnMainCarStart()
    {
        ResetDistance();
    }


    private void OnMainCarStop()
    {
        ResetDistance();
    }


    private void ResetDistance()
    {
        _prevBrakeDistance = DistanceManager.Instance.CurrentDistance;
    }
}
