/*
 * Succeeds once a root-level collider with a listed tag has left this trigger. With Once, the
 * stored exit is cleared after one success, so a new exit is needed; without it, Process keeps
 * succeeding.
 */
using System.Collections.Generic;
using UnityEngine;

public class IfEndTriggerWith : BTAction
{
    public List<string> Tags;
    public bool Once;

    private Collider _collide;

    public override ActionResult Process()
    {
        if (_collide != null)
        {
            if (Once)
            {
                _collide = null;
            }

            return ActionResult.Success;
        }
        return ActionResult.Fail;
    }

    private void OnTriggerExit(Collider collider)
    {
        // Colliders on child objects are ignored.
        if (collider.transform.parent != null)
        {
            return;
        }

        // Only the first matching exit is kept until it is cleared.
        if (_collide == null)
        {
            foreach (string tag in Tags)
            {
                if (collider.gameObject.tag == tag)
                {
                    _collide = collider;
                    break;
                }
            }
        }
    }
}
