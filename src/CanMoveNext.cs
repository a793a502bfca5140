/*
 * Works out which car index the tracked object obj is over, from its x offset against its start
 * position. It uses the swipe Direction and the car count on the blackboard and writes the result
 * as "CurentCar".
 */
using UnityEngine;

public class CanMoveNext : BTAction
{
    public Transform obj;
    public float Size = 3.49f;

    private float _startPos;

    protected override void Awake()
    {
        base.Awake();
        _startPos = obj.position.x;
    }

    public override ActionResult Process()
    {
        float direction = blackboard.GetValue<float>("Direction");
        int lastCar = blackboard.GetValue<int>("NumCars") - 1;

        if (direction <= 0.0f)
        {
            // Moving left or standing still beyond the last car's slot fails.
            if (_startPos - lastCar * Size > obj.position.x)
                return ActionResult.Fail;
        }

        if (direction >= 0.0f)
        {
            // Moving right or standing still past the start resets to car 0 and fails. A Direction
            // of 0 runs both checks.
            if (_startPos < obj.position.x)
            {
                blackboard.SetValue("CurentCar", 0);
                return ActionResult.Fail;
            }
        }

        // With Size 3.49 and an offset of -5, ceil(-1.43) = -1, which gives index 1. Adding 1 when
        // direction <= 0 gives 2.
        int current = (int)Mathf.Abs(Mathf.Ceil((obj.position.x - _startPos) / Size));

        if (direction <= 0.0f)
        {
            current++;
        }
        
        blackboard.SetValue("CurentCar", current);

        return ActionResult.Success;
    }
}
