/// <summary>
/// Succeeds while the blackboard's "IsPlay" flag is true and fails otherwise.
/// </summary>
public class IfPlay : BTAction
{
    public override ActionResult Process()
    {
        if (blackboard.GetValue<bool>("IsPlay"))
        {
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }
}
