// Stand-in for Unity's Standard Assets UnityStandardAssets.ImageEffects.ColorCorrectionCurves: plain data, written from the game's callers.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>
    /// The colour-correction post effect; draws nothing, keeps its saturation (1 is full colour).
    /// </summary>
    public class ColorCorrectionCurves : MonoBehaviour
    {
        public float saturation = 1f;
    }
}
