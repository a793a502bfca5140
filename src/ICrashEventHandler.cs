public interface ICrashEventHandler
{
    /// <summary>
    /// Вызывается при столкновении с препятствием
    /// </summary>
    /// <param name="reason"></param>
    void Crash(CrashReason reason);
}
