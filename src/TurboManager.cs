using System;
using UnityEngine;

/// <summary>
/// Switches turbo on when a pad is collected and off again when its time is over; a pad
/// collected while turbo is on extends it.
/// </summary>
public class TurboManager : Singleton<TurboManager>
{
    public event Action<bool> TurboSwitch;

    private bool _isTurbo;
    private float _turboEndTime;

    public void StartTurbo(float time)
    {
        _turboEndTime = Time.time + time;
        if (!_isTurbo)
            Switch(true);
    }

    private void Update()
    {
        if (_isTurbo && Time.time >= _turboEndTime)
            Switch(false);
    }

    private void Switch(bool enabled)
    {
        _isTurbo = enabled;
        if (TurboSwitch != null)
            TurboSwitch(enabled);
    }
}
