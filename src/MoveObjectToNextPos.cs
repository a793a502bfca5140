/*
 * Eases Obj along X toward a slot 3.49 units per car left of its starting X. It returns Fail while
 * still moving and Success once it is within 0.1.
 */
using UnityEngine;

public class MoveObjectToNextPos : BTAction
{
    public Transform Obj;

    private float _startPos;

    protected override void Awake()
    {
        base.Awake();

        _startPos = Obj.position.x;
    }

    public override ActionResult Process()
    {
        int currentCar = blackboard.GetValue<int>("CurentCar");
        // Example: with start 0, CurentCar 2 and x 0, the target is -6.98 and diff is -6.98; each
        // frame moves 2.4×diff×deltaTime, so the steps shrink near the target.
        float diff = _startPos - (float)(currentCar * 3.49) - Obj.position.x;
        if (Mathf.Abs(diff) <= 0.1)
        {
            return ActionResult.Success;
        }

        Obj.Translate(new Vector3(diff * 0.8f * 3 * Time.deltaTime, 0, 0), Space.World);
        return ActionResult.Fail;
    }
}
