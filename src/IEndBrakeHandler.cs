public interface IEndBrakeHandler : UnityEngine.EventSystems.IEventSystemHandler
{
    /// <summary>
    /// Вызывается при окончании торможения машины
    /// </summary>
    void OnEndBrake();

}
