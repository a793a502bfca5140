using UnityEngine;

/// <summary>
/// Distances of the run, read from the main car, and the best one kept in PlayerPrefs.
/// </summary>
public class DistanceManager : Singleton<DistanceManager>
{
    /// <summary>
    /// Km of this run: what CalculateKm writes to the main car's blackboard.
    /// </summary>
    public float CurrentDistance
    {
        get { return MainCar.Instance.GetComponent<Blackboard>().GetValue<float>("Km"); }
    }

    /// <summary>
    /// The main car's world z.
    /// </summary>
    public float TotalDistance
    {
        get { return MainCar.Instance.transform.position.z; }
    }

    public float BestDistance
    {
        get { return PlayerPrefs.GetFloat("BestDistance", 0f); }
        set { PlayerPrefs.SetFloat("BestDistance", value); }
    }
}
