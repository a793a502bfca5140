/// <summary>
/// Result a node's ProcessNode returns: Success, Fail or Running.
/// </summary>
public enum ActionResult
{
    Success,
    Fail,
    Running   
}
