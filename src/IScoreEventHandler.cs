/// <summary>
/// Receives a score count through Unity's ExecuteEvents, as the brake handlers do.
/// </summary>
public interface IScoreEventHandler : UnityEngine.EventSystems.IEventSystemHandler
{
    void OnScore(int count);
}
