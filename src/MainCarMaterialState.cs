/// <summary>
/// Three named material states: Normal, Ghost and Blink, with no attached behaviour.
/// </summary>
public enum MainCarMaterialState
{
    Normal,
    Ghost,
    Blink
}
