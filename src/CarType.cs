/// <summary>
/// Kinds of cars; CarLogicBody reports a crash with the hit car's kind.
/// </summary>
public enum CarType
{
    Default,
    Police,
    Limo,
    Cortage,
    AutoTruck,
    Other
}
