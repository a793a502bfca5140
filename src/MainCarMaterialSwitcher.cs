using UnityEngine;

/// <summary>
/// The look the main car shows (PowerupManager sets it); each MainCarMaterial below it puts the
/// matching material on its renderer.
/// </summary>
public class MainCarMaterialSwitcher : MonoBehaviour
{
    public MainCarMaterialState State;
    /// <summary>
    /// The colour of the blink material while State is Blink.
    /// </summary>
    public Color BlinkColor = Color.white;
}
