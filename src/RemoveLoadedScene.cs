/*
 * Removes level pieces behind the player. Each call destroys at most the oldest queued piece, and
 * only once it is behind the player in z and more than 60 units away. The first such removal also
 * destroys the object tagged "StartScene".
 */
using System.Collections.Generic;
using UnityEngine;

public class RemoveLoadedScene : BTAction
{
    private GameObject _startScene;
    /// <summary>
    /// Keeps the tag search from running again after the start scene is destroyed, because its
    /// reference reads as null from then on.
    /// </summary>
    private bool _isStartSceneDeleted;

    public override ActionResult Process()
    {
        if (_startScene == null && !_isStartSceneDeleted)
        {
            _startScene = GameObject.FindGameObjectWithTag("StartScene");
        }

        Queue<GameObject> queue = blackboard.GetValue<Queue<GameObject>>("LoadedObjects");
        if (queue==null || queue.Count == 0)
        {
            return ActionResult.Success;
        }
        
        Vector3 pos = queue.Peek().transform.position;

        Vector3 playerPos = Player.Instance.transform.position;
        float distance = (playerPos - pos).magnitude;
        // Example: with the player at z 100 and the oldest piece at z 30 with the same x and y,
        // the piece is behind and 70 away, so it is removed.
        if (pos.z < playerPos.z && distance > 60)
        {
            if (_startScene != null)
            {
                Destroy(_startScene);
                _isStartSceneDeleted = true;
            }
            GameObject objForRemove = queue.Dequeue();
            Destroy(objForRemove);
        }

        return ActionResult.Success;
    }
}
