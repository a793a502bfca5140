using System;

/// <summary>
/// A range to pick random values from.
/// </summary>
[Serializable]
public class MinMaxFloat
{
    public float Min;
    public float Max;

    public float Random()
    {
        return UnityEngine.Random.Range(Min, Max);
    }
}
