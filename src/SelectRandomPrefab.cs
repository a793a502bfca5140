/*
 * Writes a pool name from PoolList.GetRandomPool to "Prefab", failing when the list has no
 * elements.
 */
using UnityEngine;

public class SelectRandomPrefab : BTAction
{
    public PoolList Pools;
    public override ActionResult Process()
    {
        if (Pools.Elements.Length == 0)
        {
            return ActionResult.Fail;
        }
        string pool = Pools.GetRandomPool();
        blackboard.SetValue<string>("Prefab", pool);
        return ActionResult.Success;
    }
}
