/// <summary>
/// Three reward kinds numbered 1 to 3; no member has the value 0.
/// </summary>
public enum AdvertisingReward
{
    Heart1 = 1,
    Heart2 = 2,
    Heart3 = 3
}
