using System;
using UnityEngine;

/// <summary>
/// A car's steering; SteeringStarted is raised once for each lane change it begins.
/// </summary>
public abstract class CarSteer : MonoBehaviour
{
    public event Action SteeringStarted;

    protected void OnSteeringStarted()
    {
        if (SteeringStarted != null)
            SteeringStarted();
    }
}
