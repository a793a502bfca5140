using System.Linq;
using UnityEngine;

/// <summary>
/// Textures and car colour schemes of the current environment.
/// </summary>
public class EnvironmentManager : Singleton<EnvironmentManager>
{
    public EnvironmentTextureReplaceInfo[] TextureReplaceInfos;
    public EnvironmentColorListPair[] LimoCarSchemes;
    public EnvironmentColorListPair[] DefaultCarSchemes;

    /// <summary>
    /// From PlayerPrefs "DayTime", as SelectRandomLevel picks the levels.
    /// </summary>
    public GameEnvironment CurrentEnvironment
    {
        get { return (GameEnvironment)PlayerPrefs.GetInt("DayTime", 0); }
    }

    public ColorSchemeList LimoCarScheme
    {
        get { return CurrentSchemes(LimoCarSchemes); }
    }

    public ColorSchemeList DefaultCarScheme
    {
        get { return CurrentSchemes(DefaultCarSchemes); }
    }

    /// <summary>
    /// The texture resource that replaces source in the current environment, or null when none does.
    /// </summary>
    public Texture2D CurrentReplacementForTexture(Texture2D source)
    {
        var info = TextureReplaceInfos.FirstOrDefault(i => i.SourceTexture2D == source);
        if (info == null)
        {
            return null;
        }

        var pair = info.ReplaceTextures.FirstOrDefault(p => p.Environment == CurrentEnvironment);
        if (pair == null)
        {
            return null;
        }

        return Resources.Load<Texture2D>(pair.TextureResource);
    }

    private ColorSchemeList CurrentSchemes(EnvironmentColorListPair[] pairs)
    {
        var pair = pairs.FirstOrDefault(p => p.Environment == CurrentEnvironment);
        return pair == null ? null : pair.Colors;
    }
}
