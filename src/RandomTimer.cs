using UnityEngine;

/// <summary>
/// Fails on each tick until a random delay between Min and Max has elapsed, then succeeds once and
/// draws a new delay on the next call.
/// </summary>
public class RandomTimer : BTAction
{
    public float Min;
    public float Max;

    private float _timer;
    /// <summary>
    /// A negative value means no delay has been drawn yet, so -1 forces a fresh Random.Range draw.
    /// </summary>
    private float _current = -1;

    public override ActionResult Process()
    {
        if (_current < 0)
        {
            _current = Random.Range(Min, Max);
        }

        _timer += Time.deltaTime;
        
        if (_timer >= _current)
        {
            _current = -1;
            _timer = 0;

            return ActionResult.Success;
        }
            return ActionResult.Fail;

    }
}
