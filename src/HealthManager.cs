/// <summary>
/// A singleton holding one integer health value with a public getter and setter.
/// </summary>
public class HealthManager : Singleton<HealthManager>
{
    public int Health { get; set; }
}
