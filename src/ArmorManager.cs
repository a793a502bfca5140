/// <summary>
/// Singleton holding an armor count that any code may read or set.
/// </summary>
public class ArmorManager : Singleton<ArmorManager>
{
    public int Armor { get; set; }
}
