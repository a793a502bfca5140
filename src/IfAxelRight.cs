/*
 * Detects a sharp tilt to the right from the accelerometer. It succeeds when x acceleration is
 * positive and has risen by at least Force since the previous call, with the threshold halved in
 * landscape. Both orientation branches store the current reading as the new baseline, so each tilt
 * is measured against the last call rather than a resting value.
 */
using UnityEngine;

public class IfAxelRight : BTAction
{
    public float Force = 0.2f;
    /// <summary>
    /// A value below -1 is treated by Process as having no reading yet.
    /// </summary>
    private float _value = -2.0f;

    public override ActionResult Process()
    {
        if (_value < -1.0f)
        {
            _value = Input.acceleration.x;
        }

        switch (Screen.orientation)
        {
            case ScreenOrientation.Portrait:
            case ScreenOrientation.PortraitUpsideDown:
                {
                    if (Input.acceleration.x > 0.0f)
                    {
                        // For example, previous 0.1 and now 0.35 is a rise of 0.25, which is at
                        // least 0.2, so it succeeds.
                        if (Input.acceleration.x - _value >= Force)
                        {
                            _value = Input.acceleration.x;
                            return ActionResult.Success;
                        }
                    }
                    
                    _value = Input.acceleration.x;
                    break;
                }

            case ScreenOrientation.LandscapeLeft:
            case ScreenOrientation.LandscapeRight:
                {
                    if (Input.acceleration.x > 0.0f)
                    {
                        // Landscape halves the required rise, to 0.1 by default.
                        if (Input.acceleration.x - _value >= Force * 0.5f)
                        {
                            _value = Input.acceleration.x;
                            return ActionResult.Success;
                        }
                    }
                    
                    _value = Input.acceleration.x;
                    break;
                }
        }

        // Any other orientation value fails without updating the baseline.
        return ActionResult.Fail;
    }
}
