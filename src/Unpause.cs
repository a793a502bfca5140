/*
 * Resumes normal game speed by setting Time.timeScale back to 1, and always succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Unpause : BTAction
{

    public override ActionResult Process()
    {
        Unstop();
        return ActionResult.Success;
    }

    public void Unstop()
    {
        Time.timeScale = 1;
    }
}
