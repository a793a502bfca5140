using UnityEngine;

/// <summary>
/// A turbo pad on the road; the main car driving over it switches turbo on for a while and the
/// pad's lights fade out (TurboItemAnimation.Collected). The pad stays where it is.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TurboPowerupItem : MonoBehaviour
{
    /// <summary>
    /// Seconds the turbo lasts.
    /// </summary>
    [SerializeField] private float _turboTime = 3f;

    private bool _isCollected;

    private void OnTriggerEnter(Collider other)
    {
        if (_isCollected || other.tag != SRTags.MainCar)
            return;

        _isCollected = true;
        TurboManager.Instance.StartTurbo(_turboTime);
        BroadcastMessage("Collected");
    }
}
