using UnityEngine;

/// <summary>
/// Turns the player's touch into the flags the car's tree reads: a press stops the car, letting go
/// starts it, and a sideways swipe while pressed steers one lane. Each flag is set for the one
/// frame it happened in.
/// </summary>
public class CarInput : MonoBehaviour
{
    /// <summary>
    /// Screen pixels a sideways drag must cover to count as a swipe; one press steers once.
    /// </summary>
    public float SwipeDistance = 50f;

    public bool IsSteerLeft { get; private set; }
    public bool IsSteerRight { get; private set; }
    public bool IsStartCar { get; private set; }
    public bool IsStopCar { get; private set; }

    /// <summary>
    /// Sideways drag of the held touch in pixels, 0 when not pressed: a car held stopped plays its
    /// idle sound only while the finger rests.
    /// </summary>
    public float MoveWhenStop { get; private set; }

    private bool _pressed;
    private bool _swiped;
    private float _pressX;

    private void Update()
    {
        bool pressed = Input.GetMouseButton(0);
        IsStopCar = Input.GetMouseButtonDown(0);
        IsStartCar = _pressed && !pressed;
        IsSteerLeft = false;
        IsSteerRight = false;
        _pressed = pressed;

        if (IsStopCar)
        {
            _pressX = Input.mousePosition.x;
            _swiped = false;
        }

        MoveWhenStop = pressed ? Input.mousePosition.x - _pressX : 0f;
        if (pressed && !_swiped && Mathf.Abs(MoveWhenStop) >= SwipeDistance)
        {
            _swiped = true;
            IsSteerLeft = MoveWhenStop < 0f;
            IsSteerRight = MoveWhenStop > 0f;
        }
    }
}
