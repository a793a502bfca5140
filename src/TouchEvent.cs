using UnityEngine;

/// <summary>
/// Make a touch object a game objecton the scene
/// </summary>
public struct TouchEvent
{
    public TouchEvent(TouchableComponent owner, Vector2 wPos, Vector3 sPos, int finger)
    {
        Owner = owner;
        WorldPosition = wPos;
        ScreenPosition = sPos;
        Finger = finger;
    }

    /// <summary>
    /// Position of touch object on the camera
    /// </summary>
    public Vector2 WorldPosition; 
    /// <summary>
    /// Screen poition
    /// </summary>
    public Vector3 ScreenPosition;
    /// <summary>
    /// Finger id
    /// </summary>
    public int Finger;
    /// <summary>
    /// Touch owner, 
    /// </summary>
    public TouchableComponent Owner;
}
