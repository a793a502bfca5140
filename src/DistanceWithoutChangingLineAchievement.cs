/*
 * Completes when the distance covered since the last steering start exceeds the required amount. A
 * reset stores the current DistanceManager reading and happens on each steering start and on any
 * game state change. The tick compares the live reading to that point, and only while the state is
 * Playing.
 */
using UnityEngine;

public class DistanceWithoutChangingLineAchievement : GameAchievement
{
    private float _prevSteerDistance;
    private float _requiredDistance;


    public DistanceWithoutChangingLineAchievement(float requiredDistance, string id, Sprite icon)
        : base(id, icon)
    {
        Description = requiredDistance + " km without changing the lane";
        _requiredDistance = requiredDistance;
        AchievementEvents.Instance.Updated += Update;
        GameStateEvents.Instance.GameStarted += OnGameStarted;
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

        // A reset at 2.0 with 0.5 required completes once the reading passes 2.5 with no steering.
        if (DistanceManager.Instance.CurrentDistance - _prevSteerDistance > _requiredDistance)
        {
            Complete();
        }
    }


    private void OnGameStarted()
    {
        // Steering is hooked on each game start, because CarSteer is found in the scene at that
        // point.
        Object.FindObjectOfType<CarSteer>().SteeringStarted += OnSteering;
    }


    private void OnSteering()
    {
        ResetDistance();
    }


    private void OnStateChanged(GameState obj)
    {
        ResetDistance();
    }


    private void ResetDistance()
    {
        _prevSteerDistance = DistanceManager.Instance.CurrentDistance;
    }
}
