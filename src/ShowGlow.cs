/*
 * Spawns a copy of GlowPref half a unit above this object with the same rotation.
 */
using UnityEngine;

public class ShowGlow : BTAction
{
    public GameObject GlowPref;

    public override ActionResult Process()
    {
        Vector3 pos = transform.position;
        Instantiate(GlowPref, new Vector3(pos.x, pos.y+0.5f, pos.z), transform.rotation);

        return ActionResult.Success;
    }
}
