/*
 * Latches the first trigger entry by a collider with a listed tag and succeeds while latched. With
 * Once, the latch is cleared after one success.
 */
using System.Collections.Generic;
using UnityEngine;

public class IfTriggerWith : BTAction
{
    public List<string> Tags;
    public bool Once;
	public bool NotFireOnGameOver;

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

    private void OnTriggerEnter(Collider collider)
    {
		// With NotFireOnGameOver set, entries after game over are not recorded.
		if (NotFireOnGameOver && Game.IsGameOver()) {
			return;
		}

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
