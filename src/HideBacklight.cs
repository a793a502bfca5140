/*
 * Restores NormalMaterial on the Backlight renderer when one is assigned; always succeeds.
 */
using UnityEngine;

public class HideBacklight : BTAction
{
    public Renderer Backlight;
    public Material NormalMaterial;

    public override ActionResult Process()
    {
        if (Backlight != null)
        {
            Backlight.material = NormalMaterial;
        }

        return ActionResult.Success;
    }
}
