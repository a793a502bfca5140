using UnityEngine;

/// <summary>
/// The main car's start and stop. It waits at the start until the player first lets go; that first
/// start starts the run. Every start (end of braking) and stop (start of braking) is told to the
/// achievements.
/// </summary>
public class CarMove : MonoBehaviour, IStartBrakeHandler, IEndBrakeHandler
{
    private Rigidbody _body;
    private bool _started;

    /// <summary>
    /// Speed along the road; 0 or less when the car stands.
    /// </summary>
    public float Speed
    {
        get { return _body.velocity.z; }
    }

    private void Awake()
    {
        _body = GetComponent<Rigidbody>();
        GetComponent<WheelTorque>().CarStoped = true;
    }

    public void OnStartBrake()
    {
        AchievementEvents.Instance.FireMainCarStop();
    }

    public void OnEndBrake()
    {
        if (!_started)
        {
            _started = true;
            GameStateEvents.Instance.OnStartPlay();
        }
        AchievementEvents.Instance.FireMainCarStart();
    }
}
