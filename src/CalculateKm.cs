/*
 * Tracks distance travelled along z since the first Process call, scales it and stores it as "Km"
 * on the blackboard.
 */
using UnityEngine;

public class CalculateKm : BTAction
{
    public float Modifier = 3.0f;
    private float _start;
    private bool _isStart;

    public override ActionResult Process()
    {
        if (!_isStart)
        {
            _start = transform.position.z;
            _isStart = true;
        }

        float dist = transform.position.z - _start;
        // For example, 500 units with Modifier 3 gives 1.5.
        dist = dist * Modifier / 1000.0f;

        blackboard.SetValue("Km", dist);
        return ActionResult.Success;
    }
}
