/*
 * Adds the blackboard "Scores" to the coin total and logs the earned amount as an "EarnCoins"
 * event.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveCoins : BTAction
{
    private FlurryLogEvent _flurry;

    protected override void Awake()
    {
        base.Awake();

        _flurry = GetComponent<FlurryLogEvent>();
    }

    public override ActionResult Process()
    {
        int coins  = CoinsManager.Instance.Coins;
        int scores = blackboard.GetValue<int>("Scores");
        coins += scores;
        CoinsManager.Instance.Coins = coins;
        // Flushes PlayerPrefs to disk so pending values survive an abrupt exit.
        PlayerPrefs.Save();
        _flurry.LogEvent("EarnCoins", new Dictionary<string, string>(){{"Coins", scores.ToString()}});
        return ActionResult.Success;
    }
}
