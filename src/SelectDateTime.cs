/*
 * Always succeeds with no side effects; the ambient colours are only stored.
 */
using UnityEngine;

public class SelectDateTime : BTAction
{

    public Color DayAmbient;
    public Color EveningAmbient;
    public override ActionResult Process()
    {
        return ActionResult.Success;
    }
}
