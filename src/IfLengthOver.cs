/*
 * Succeeds once the object is Length or more from where it started, measured as a straight line in
 * 3D. It also succeeds when useLowerBound is set and the object drops below lowerBound on y. The
 * start point is taken at Awake and again at pool Init.
 */
using UnityEngine;

public class IfLengthOver : BTAction, PoolObjectInitializer
{
    public float Length;
    private Vector3 _startPos;
    public bool useLowerBound = true;
    public float lowerBound = -2.5f;

    protected override void Awake()
    {
        base.Awake();
        _startPos = transform.position;
    }

    public void Init()
    {
        _startPos = transform.position;
    }

    public void Deinit()
    {
    }

    public override ActionResult Process()
    {
        // With Length 50, moving from (0,0,0) to (0,0,50) succeeds.
        float distance = (_startPos - transform.position).magnitude;

        if (distance >= Length || (useLowerBound && transform.position.y < lowerBound))
        {
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }
}
