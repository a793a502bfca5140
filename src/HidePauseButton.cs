/*
 * Deactivates the assigned Ui object and fails only when none is assigned.
 */
using UnityEngine;

public class HidePauseButton : BTAction
{
    public GameObject Ui;

    public override ActionResult Process()
    {
        if (Ui == null)
        {
            return ActionResult.Fail;
        }

        Ui.SetActive(false);
        return ActionResult.Success;
    }
}
