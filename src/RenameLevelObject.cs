/*
 * Appends "_" and the LevelsLoaded count to the blackboard "LevelObject" name and enqueues the
 * object. The queue is published on the blackboard as "LoadedObjects" in Awake, and
 * RemoveLoadedScene drains it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RenameLevelObject : BTAction
{
    private Queue<GameObject> _objects = new Queue<GameObject>();

    protected override void Awake()
    {
        base.Awake();

        blackboard.SetValue<Queue<GameObject>>("LoadedObjects", _objects);
    }

    public override ActionResult Process()
    {
        GameObject obj = blackboard.GetValue<GameObject>("LevelObject");
        int levelsLoaded = blackboard.GetValue<int>("LevelsLoaded");
        if (obj == null)
        {
            return ActionResult.Fail;
        }
        // Example: "Road" with LevelsLoaded 3 becomes "Road_3".
        obj.name += "_"+levelsLoaded;
        _objects.Enqueue(obj);

        return ActionResult.Success;
    }
}
