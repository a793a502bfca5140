using UnityEngine;

/// <summary>
/// An object that owns touches (TouchEvent.Owner).
/// </summary>
public class TouchableComponent : MonoBehaviour
{
}
