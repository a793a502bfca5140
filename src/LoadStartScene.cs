/*
 * Always succeeds and has no other effect.
 */
using UnityEngine;

public class LoadStartScene : BTAction
{
    public GameObject Game;

    public override ActionResult Process()
    {
        return ActionResult.Success;
    }
}
