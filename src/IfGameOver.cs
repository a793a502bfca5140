/// <summary>
/// Succeeds once this car's run is over, however it ended: a crash or overturning (ClampAngle).
/// </summary>
public class IfGameOver : BTAction
{
    private bool _over;

    private void OnEnable()
    {
        _over = false;
        GameStateEvents.Instance.Crashed += OnGameOver;
    }

    private void OnDisable()
    {
        GameStateEvents.Instance.Crashed -= OnGameOver;
    }

    private void OnGameOver()
    {
        _over = true;
    }

    public override ActionResult Process()
    {
        return _over ? ActionResult.Success : ActionResult.Fail;
    }
}
