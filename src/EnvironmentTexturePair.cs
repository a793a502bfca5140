/*
 * Serializable pair that links a game environment to a texture resource name, picked through the
 * SOMValue attribute bound to Environments.
 */
using System;
using StringOMatic.Resources;

[Serializable]
public class EnvironmentTexturePair
{
    public GameEnvironment Environment;

    [SOMValue(typeof(Environments))]
    public string TextureResource;
}
