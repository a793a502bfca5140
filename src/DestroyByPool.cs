/*
 * Returns this object, or Parent when it is set, to the ObjectPool on the scene object named by
 * Pool instead of destroying it.
 */
using UnityEngine;

public class DestroyByPool : BTAction
{
    public string Pool;
    public GameObject Parent;

    public override ActionResult Process()
    {
        // Looks the pool up by name on every call.
        ObjectPool pool = GameObject.Find(Pool).GetComponent<ObjectPool>();

        if (Parent == null)
        {
            pool.Free(gameObject);
        }
        else
        {
            pool.Free(Parent);
        }

        return ActionResult.Success;
    }
}
