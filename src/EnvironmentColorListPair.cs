/*
 * Serializable pair that links a game environment to the color scheme list used for it.
 */
using System;
using UnityEngine;

[Serializable]
public class EnvironmentColorListPair
{
    public GameEnvironment Environment;
    public ColorSchemeList Colors;
}
