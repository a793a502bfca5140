public interface IReviveEventHandler
{
    /// <summary>
    /// Вызывается при воскрешении аватара
    /// </summary>
    void Revive();
}
