/*
 * Logs the session distance to Flurry. If the distance beats the stored best, it is saved as the
 * new best and a "New Record" text fades in on the "TopKm" object. Success means a record was set
 * and Fail means none was.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SaveBestScore : BTAction
{
    private FlurryLogEvent _flurry;

    protected override void Awake()
    {
        base.Awake();

        _flurry = GetComponent<FlurryLogEvent>();
    }

    public override ActionResult Process()
    {
        float km = DistanceManager.Instance.CurrentDistance;
        _flurry.LogEvent("SessionDistance", new Dictionary<string, string>() { { "Km", km.ToString() } });

        float best = DistanceManager.Instance.BestDistance;
        if (km > best)
        {
            DistanceManager.Instance.BestDistance = km;

            Text record = GameObject.Find("TopKm").GetComponent<Text>();
            // "F1" keeps one decimal, so 12.34 shows as "New Record 12.3".
            record.text = "New Record "+km.ToString("F1");
            record.DOFade(1, 0.5f);
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }
}
