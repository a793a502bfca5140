/*
 * Replaces Backlight's material with LightMaterial when a renderer is assigned, and succeeds
 * either way.
 */
using UnityEngine;

public class ShowBacklight : BTAction
{
    public Renderer Backlight;
    public Material LightMaterial;

    public override ActionResult Process()
    {
        if (Backlight != null)
        {
            Backlight.material = LightMaterial;
        }
        return ActionResult.Success;
    }
}
