/// <summary>
/// Contract exposing one read-only flag, ShouldStop, that each implementer computes itself.
/// </summary>
public interface IStopTrigger
{
    bool ShouldStop { get; }
}
