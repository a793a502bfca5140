/*
 * Finds the active scene object named by the blackboard's "Level" value and stores it as
 * "LevelObject". Fails when no such object is found.
 */
using UnityEngine;

public class FindLevelGameObgect : BTAction
{
    public override ActionResult Process()
    {
        string level = blackboard.GetValue<string>("Level");
        GameObject obj = GameObject.Find(level);
        if (obj != null)
        {
            blackboard.SetValue("LevelObject", obj);
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }
}
