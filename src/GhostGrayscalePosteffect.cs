/*
 * While the ghost powerup is active, this enables a colour-correction effect and drives its
 * saturation: from 1 to 0 over the first second, then back from 0 to 1 over the last two seconds.
 * The effect is disabled when the powerup is not active.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[RequireComponent(typeof(ColorCorrectionCurves))]
public class GhostGrayscalePosteffect : MonoBehaviour
{
    private Powerup _ghostPowerup;
    private ColorCorrectionCurves _curves;

    void Start()
    {
        _ghostPowerup = SRResources.Powerups.GhostPowerup.Load();
        _curves = GetComponent<ColorCorrectionCurves>();
    }

    void Update()
    {
        if(PowerupManager.Instance.IsPowerupActive(_ghostPowerup))
        {
            _curves.enabled = true;
            var activateTime = PowerupManager.Instance.PowerupActivationTime(_ghostPowerup);
            var timeDif = Time.time - activateTime;
            var durationTimeDif = _ghostPowerup.TimeLength - timeDif;
            // Between the two ramps the value stays wherever the fade-in left it.
            var targetValue = _curves.saturation;
            if(timeDif <= 1) // 1 sec
                targetValue = 1 - timeDif / 1;
            // This is checked after the fade-in, so on a short powerup it wins. For example, 2.5 s
            // into a 4 s ghost, 1.5 s are left, giving 0.25.
            if(durationTimeDif <= 2) // 2 sec
                targetValue = 1 - durationTimeDif / 2;
            _curves.saturation = targetValue;
        }
        else
            _curves.enabled = false;
    }
}
