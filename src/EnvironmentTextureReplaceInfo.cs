/*
 * Serializable entry that links one source texture to its replacement textures for each
 * environment.
 */
using System;
using UnityEngine;

[Serializable]
public class EnvironmentTextureReplaceInfo
{
    public Texture2D SourceTexture2D;
    public EnvironmentTexturePair[] ReplaceTextures;
}
