/*
 * Animates a turbo pickup. A gradient sprite pulses its alpha in an endless yoyo tween, while four
 * elements light up one after another in a repeating cycle. Collected stops the pulse, fades the
 * gradient out, and the coroutine finally sets the elements to the off colour.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class TurboItemAnimation : MonoBehaviour
{
    [SerializeField]
    private Color _lightedColor = Color.white;
    [SerializeField]
    private Color _turnOffColor = Color.white;
    [SerializeField]
    private SpriteRenderer _gradient;
    [SerializeField]
    private SpriteRenderer[] _lightedElements;
    [SerializeField]
    private Color[] _defaultColors;

    private bool _isCollected;
    private Tweener _gradientTween;

    private IEnumerator Start()
    {
        _gradientTween = _gradient.DOColor(new Color(1, 1, 1, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
        while(!_isCollected)
        {
            // This resets the elements; _lightedElements needs at least four entries and as many
            // as _defaultColors.
            for(var k = 0; k < _defaultColors.Length; k++)
            {
                _lightedElements[k].color = _defaultColors[k];
            }
            // Each step waits 0.1 s, so one cycle is 0.4 s of lighting plus a 0.3 s hold, 0.7 s in
            // all.
            yield return new WaitForSeconds(0.4f / 4);
            _lightedElements[0].color = _lightedColor;
            yield return new WaitForSeconds(0.4f / 4);
            _lightedElements[1].color = _lightedColor;
            yield return new WaitForSeconds(0.4f / 4);
            _lightedElements[2].color = _lightedColor;
            yield return new WaitForSeconds(0.4f / 4);
            _lightedElements[3].color = _lightedColor;
            yield return new WaitForSeconds(0.3f);
        }
        // This is reached only after Collected sets the flag, once the current cycle finishes.
        for(var k = 0; k < _defaultColors.Length; k++)
        {
            _lightedElements[k].color = _turnOffColor;
        }
    }

    /// <summary>
    /// Турбо собрано - запуск анимации затухания подсветки
    /// </summary>
    void Collected()
    {
        _isCollected = true;
        // The endless pulse is stopped first, and then a single 0.3 s fade to transparent starts.
        _gradientTween.Kill();
        _gradient.DOColor(new Color(1, 1, 1, 0), 0.3f);
    }
}
