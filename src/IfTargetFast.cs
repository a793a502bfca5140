/*
 * Succeeds when the player's rigidbody moves forward along world z faster than Threshold. The
 * player's body is looked up lazily, and Process fails until one is found.
 */
using UnityEngine;

public class IfTargetFast : BTAction
{
    public float Threshold = 0.1f;

    private Rigidbody _body;

    private void Init()
    {
        GameObject player = Player.Instance;
        if (player == null)
        {
            return;
        }

        _body = player.GetComponent<Rigidbody>();
    }

    public override ActionResult Process()
    {
        if (_body == null)
        {
            Init();
            if (_body == null)
            {
                return ActionResult.Fail;
            }
        }

        // Only the z component counts, so sideways or backward motion never passes.
        float speed = _body.velocity.z;
        if (speed > Threshold)
        {
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }
}
