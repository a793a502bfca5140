/// <summary>
/// The time of day of the road; the values are those of PlayerPrefs "DayTime" (SelectRandomLevel).
/// </summary>
public enum GameEnvironment
{
    Day = 0,
    Evening = 1
}
