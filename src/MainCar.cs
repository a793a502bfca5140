using UnityEngine;

/// <summary>
/// The player's car; other scripts reach it through Instance.
/// </summary>
public class MainCar : MonoBehaviour
{
    /// <summary>
    /// Holds the main car from the most recent Awake.
    /// </summary>
    public static MainCar Instance { get; private set; }

    /// <summary>
    /// Coins the insurance power-up pays after a crash.
    /// </summary>
    public int InsuranceCost;

    /// <summary>
    /// The car's body: the object with its Rigidbody and CarLogicBody, on this object or below it.
    /// </summary>
    public Transform RigidBody { get; private set; }

    /// <summary>
    /// Where the body is on the road.
    /// </summary>
    public Vector3 CurrentLogicPosition
    {
        get { return RigidBody.position; }
    }

    /// <summary>
    /// Where the car object is; x is its lane.
    /// </summary>
    public Vector3 CurrentPosition
    {
        get { return transform.position; }
    }

    private void Awake()
    {
        Instance = this;
        RigidBody = GetComponentInChildren<Rigidbody>().transform;
    }
}
