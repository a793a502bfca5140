/*
 * Activates each direct child of the blackboard's "LevelObject", failing when none is set;
 * grandchildren keep their own active flags.
 */
using UnityEngine;

public class MakeChildrenActive : BTAction
{
    public override ActionResult Process()
    {
        GameObject levelObject = blackboard.GetValue<GameObject>("LevelObject");
        if (levelObject == null)
        {
            return ActionResult.Fail;
        }

        foreach (Transform child in levelObject.transform)
        {
            child.gameObject.SetActive(true);
        }
        return ActionResult.Success;
    }
}
