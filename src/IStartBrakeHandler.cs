public interface IStartBrakeHandler : UnityEngine.EventSystems.IEventSystemHandler
{
    /// <summary>
    /// Вызывается при начале торможения машины
    /// </summary>
    void OnStartBrake();
}
