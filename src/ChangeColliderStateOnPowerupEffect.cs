/*
 * Toggles this object's Collider when any of the listed powerup effects starts or ends. Awake
 * caches the collider and subscribes Show and Hide to each effect that PowerupManager returns for
 * the listed types, and OnDestroy removes the same handlers. Show sets the collider to
 * EnabledOnPowerup and Hide sets it to the opposite.
 */
using UnityEngine;
using TypeReferences;
using TypeSafe;

public class ChangeColliderStateOnPowerupEffect : MonoBehaviour
{
    #region IDE Variables

    [SerializeField][ClassExtends(typeof(PowerupEffect))]
    private ClassTypeReference[] PowerupEffectTypes;

    [SerializeField]
    private bool EnabledOnPowerup = true;

    #endregion

    private Collider _collider;

    #region MonoBehaviour

    private void Awake()
    {
        _collider = GetComponent<Collider>();
        foreach (ClassTypeReference powerupType in PowerupEffectTypes)
        {
            PowerupEffect powerupEffect = PowerupManager.Instance.GetPowerupEffect(powerupType);
            // With several types listed, each event sets the state outright, so whichever effect
            // fired last decides it, even while another listed effect is still active.
            powerupEffect.Started += Show;
            powerupEffect.Ended += Hide;
        }
    }

    private void OnDestroy()
    {
        foreach (ClassTypeReference powerupType in PowerupEffectTypes)
        {
            PowerupEffect powerupEffect = PowerupManager.Instance.GetPowerupEffect(powerupType);
            powerupEffect.Started -= Show;
            powerupEffect.Ended -= Hide;
        }
    }

    #endregion

    #region Member Methods

    private void Show()
    {
        _collider.enabled = EnabledOnPowerup;
    }

    private void Hide()
    {
        _collider.enabled = !EnabledOnPowerup;
    }

    #endregion
}
