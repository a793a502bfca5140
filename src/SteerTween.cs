using DG.Tweening;
using UnityEngine;

/// <summary>
/// Changes lane with a tween of the body's x (SteerToLeft/Right wait for it through
/// DOTween.IsTweening on the Rigidbody) and leans the body by Tilt degrees while it moves.
/// </summary>
public class SteerTween : CarSteer
{
    /// <summary>
    /// The two lanes lie at -LaneX and +LaneX.
    /// </summary>
    public float LaneX = 1.5f;
    /// <summary>
    /// Seconds one lane change takes.
    /// </summary>
    public float Duration = 0.3f;
    public float Tilt = 5f;

    private Rigidbody _body;
    private int _dir;
    private float _roll;

    private void Awake()
    {
        _body = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// -1 steers to the left lane, +1 to the right one; a car already in that lane stays.
    /// </summary>
    public void Steer(int dir)
    {
        float x = dir * LaneX;
        if (Mathf.Abs(transform.position.x - x) < 0.01f)
        {
            return;
        }

        _dir = dir;
        _body.DOMoveX(x, Duration);
        OnSteeringStarted();
    }

    /// <summary>
    /// Leans to full Tilt in half a lane change and back upright after it; turns only by the change
    /// of the lean, so other rotation is kept.
    /// </summary>
    private void Update()
    {
        float target = DOTween.IsTweening(_body) ? _dir * Tilt : 0f;
        float roll = Mathf.MoveTowards(_roll, target, 2f * Tilt / Duration * Time.deltaTime);
        transform.Rotate(Vector3.forward, roll - _roll);
        _roll = roll;
    }
}
