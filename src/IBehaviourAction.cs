/// <summary>
/// Contract for a single behaviour step that returns an ActionResult from Process.
/// </summary>
public interface IBehaviourAction
{
    ActionResult Process();
}
