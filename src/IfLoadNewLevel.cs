/*
 * Signals when the player has moved far enough since the last signal. It succeeds when the
 * distance travelled plus 10 reaches half the blackboard's "Size", then resets the reference point
 * to the player's position.
 */
using UnityEngine;

public class IfLoadNewLevel : BTAction
{
    private GameObject _actor;
    private float _levelSize;
    private Vector3 _lastPos;

    private void Init()
    {
        _actor = Player.Instance;
        
        if (_actor != null)
        {
            _lastPos = _actor.transform.position;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    public override ActionResult Process()
    {
        if (_actor == null)
        {
            // Fails on the call that first finds the player, even when it succeeds.
            Init();
            return ActionResult.Fail;
        }

        _levelSize = blackboard.GetValue<float>("Size") * 0.5f;

        Vector3 currentPos = _actor.transform.position;
        float dist = (_lastPos - currentPos).magnitude;

        // With Size 40, half is 20, so success comes after 10 units of travel.
        if (dist + 10.0f >= _levelSize)
        {
            _lastPos = currentPos;
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }
}
