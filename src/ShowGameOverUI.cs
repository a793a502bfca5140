/*
 * Ends the timed "GameSession" Flurry event and activates the game-over UI; it fails before
 * logging anything when no UI is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGameOverUI : BTAction
{
    public GameObject Ui;

    private FlurryLogEvent _flurry;

    protected override void Awake()
    {
        base.Awake();

        _flurry = GetComponent<FlurryLogEvent>();
    }

    public override ActionResult Process()
    {
        if (Ui == null)
        {
            return ActionResult.Fail;
        }
        _flurry.EndLogEvent("GameSession");
        Ui.SetActive(true);

        return ActionResult.Success;
    }
}
