/*
 * Hides its object until the turbo manager's switch event turns it on or off.
 */
using UnityEngine;

public class EnableByTurbo : MonoBehaviour
{
    private void Start()
    {
        TurboManager.Instance.TurboSwitch += TurboSwitch;
        // Subscribed first, so switch events still reach it while it is hidden.
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        TurboManager.Instance.TurboSwitch -= TurboSwitch;
    }


    private void TurboSwitch(bool enabled)
    {
        gameObject.SetActive(enabled);
    }
}
