/*
 * Loads the scene named by the blackboard's "Level" additively and returns Running until the load
 * finishes. It then counts the load in "LevelsLoaded" and records the scene as "PreviousLevel".
 * The pending load is held in a static field, so all instances share at most one load at a time.
 * No load starts while more than 6 objects are queued in "LoadedObjects".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LevelLoad : BTAction
{
	private Queue<GameObject> _levels;

    public static AsyncOperation LoadOperation = null;

    public override ActionResult Process()
    {
        if (_levels == null)
        {
            _levels = blackboard.GetValue<Queue<GameObject>>("LoadedObjects");
        }

        if (_levels != null)
        {
            // Fails, without starting a load, while more than 6 objects are queued.
            if (_levels.Count > 6)
            {
                return ActionResult.Fail;
            }
        }
        
        if (LoadOperation == null)
        {
            LoadOperation = SceneManager.LoadSceneAsync(blackboard.GetValue<string>("Level"), LoadSceneMode.Additive);
        }

        if (LoadOperation.isDone)
        {
            // Clearing the operation before returning lets the next call start a new load.
            LoadOperation = null;
            int levelsLoaded = blackboard.GetValue<int>("LevelsLoaded");
            blackboard.SetValue("LevelsLoaded", ++levelsLoaded);

            blackboard.SetValue("PreviousLevel", blackboard.GetValue<string>("Level"));
            return ActionResult.Success;
        }
        return ActionResult.Running;
    }
}
