/*
 * Counts lane changes across sessions in PlayerPrefs under a key tied to this achievement's Id.
 * The achievement completes once the stored count reaches the required number.
 */
using UnityEngine;

public class ChangeLineCountAchievement : GameAchievement
{
    private readonly int _requiredLineChanges;

    public ChangeLineCountAchievement(int requiredLineChanges, string id, Sprite icon)
        : base(id, icon)
    {
        Description = requiredLineChanges + " line changes";
        _requiredLineChanges = requiredLineChanges;
        GameStateEvents.Instance.GameStarted += OnGameStarted;
    }


    private int MadeLineChanges
    {
        // The key includes Id, so counters of different achievements do not collide; a missing key
        // reads as 0.
        get { return PlayerPrefs.GetInt("Achievements." + Id + ".MadeLineChanges", 0); }
        set { PlayerPrefs.SetInt("Achievements." + Id + ".MadeLineChanges", value); }
    }


    private void OnGameStarted()
    {
        // CarSteer is looked up in the scene each time a game starts, so steering is hooked for
        // that run.
        Object.FindObjectOfType<CarSteer>().SteeringStarted += OnSteering;
    }


    private void OnSteering()
    {
        if (Completed)
        {
            return;
        }

        // Reads the stored count, adds one and writes it back; with 50 required, the 50th steering
        // start completes.
        MadeLineChanges++;
        if (MadeLineChanges >= _requiredLineChanges)
        {
            Complete();
        }
    }
}
