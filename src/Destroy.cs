/*
 * Destroys this component's whole GameObject and reports success; Unity carries out the
 * destruction at the end of the frame.
 */
using UnityEngine;

public class Destroy : BTAction
{
    public override ActionResult Process()
    {
        Object.Destroy(gameObject);
        return ActionResult.Success;
    }
}
