using UnityEngine;

/// <summary>
/// Sits on the level object whose tree loads the road segments.
/// </summary>
public class OptLevelGenerator : Singleton<OptLevelGenerator>
{
    /// <summary>
    /// Segments loaded so far: the blackboard "LevelsLoaded" that LevelLoad counts.
    /// </summary>
    public int LoadedSectors
    {
        get { return GetComponent<Blackboard>().GetValue<int>("LevelsLoaded"); }
    }
}
