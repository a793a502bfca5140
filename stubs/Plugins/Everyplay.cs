// Stand-in for the Everyplay gameplay-recording plug-in: nothing is ever recorded.
public static class Everyplay
{
    public static bool IsRecording()
    {
        return false;
    }
}
