using UnityEngine;

/// <summary>
/// Paints the renderers with a random scheme from Schemes: colour i on renderer i.
/// </summary>
public class Colorization : MonoBehaviour
{
    public Renderer[] Renderers;

    private ColorSchemeList _schemes;

    /// <summary>
    /// Set in Awake (EnvironmentCarColorList); used in Start.
    /// </summary>
    public ColorSchemeList Schemes
    {
        set { _schemes = value; }
    }

    private void Start()
    {
        var scheme = _schemes.Schemes[Random.Range(0, _schemes.Schemes.Length)];
        for (int i = 0; i < Renderers.Length; i++)
        {
            // material gives this renderer its own copy, so other cars keep their colours.
            Renderers[i].material.SetColor("_Color", scheme.Colors[i]);
        }
    }
}
