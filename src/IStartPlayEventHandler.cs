/// <summary>
/// Event-system handler contract with a single no-argument OnStartPlay callback.
/// </summary>
public interface IStartPlayEventHandler : UnityEngine.EventSystems.IEventSystemHandler
{
    void OnStartPlay();
}
