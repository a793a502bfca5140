using System;

/// <summary>
/// Names of ObjectPool objects to pick from.
/// </summary>
[Serializable]
public class PoolList
{
    public string[] Elements;

    public string GetRandomPool()
    {
        return Elements[UnityEngine.Random.Range(0, Elements.Length)];
    }
}
