using UnityEngine;

/// <summary>
/// A power-up pick-up on the road; the main car driving into it activates its Powerup.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class PowerupItem : MonoBehaviour
{
    public Powerup Powerup;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == SRTags.MainCar)
        {
            PowerupManager.Instance.ActivatePowerup(Powerup);
            Destroy(gameObject);
        }
    }
}
