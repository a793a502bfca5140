// Stand-in for the OneSignal push-notification plug-in: only its log-level enum, which the game's platform interface names.
public class OneSignal
{
    public enum LOG_LEVEL
    {
        NONE,
        FATAL,
        ERROR,
        WARN,
        INFO,
        DEBUG,
        VERBOSE
    }
}
