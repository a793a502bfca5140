/// <summary>
/// Three named crash causes; the enum itself carries no behaviour.
/// </summary>
public enum CrashReason
{
    TrainFlatten,
    CarAccident,
    Pit
}
