/*
 * Slides a UI element or a plain transform into place when shown and out when hidden, using
 * DOTween, with optional sounds. Awake records the resting position, the anchoredPosition if a
 * RectTransform exists or else the localPosition. Show snaps back to that position before tweening
 * in from ShowFrom, so repeated shows start from the same spot. Hide tweens toward HideTo and can
 * deactivate the object once the tween time has passed in real time.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class AppearHideTween : MonoBehaviour {
  [SerializeField] private Vector3 ShowFrom = Vector3.zero;
  [SerializeField] private float ShowDuration = 1f;
  [SerializeField] private float ShowDelay = 0;
  [SerializeField] private AudioClip ShowSound;
  [SerializeField] private Vector3 HideTo = Vector3.zero;
  [SerializeField] private float HideDuration = 1f;
  [SerializeField] private float HideDelay = 0;
  [SerializeField] private AudioClip HideSound;
  [SerializeField] private bool IgnoreTimeScale = true;
  [SerializeField] private bool ShowOnEnable;

  /// <summary>
  /// Resting positions captured in Awake; only the one matching whether a RectTransform is present
  /// gets filled.
  /// </summary>
  private Vector2 _rectTransformStartPosition;
  private Vector3 _transformStartPosition;
  private RectTransform rectTransform;
  private AudioSource _source;

  private void Awake() {
    rectTransform = GetComponent<RectTransform>();
    if (rectTransform != null) {
      _rectTransformStartPosition = rectTransform.anchoredPosition;
    }
    else {
      _transformStartPosition = transform.localPosition;
    }

    _source = GetComponent<AudioSource>();
  }

  public void OnEnable() {
    if (ShowOnEnable) {
      Show(true);
    }
  }

  public void Show(bool enable) {
    if (enable) {
      gameObject.SetActive(true);
    }

    if (rectTransform != null) {
      rectTransform.anchoredPosition = _rectTransformStartPosition;
      // From() makes the tween start at ShowFrom and end at the resting position just restored.
      rectTransform.DOAnchorPos(ShowFrom, ShowDuration).From().SetDelay(ShowDelay).SetUpdate(UpdateType.Normal, IgnoreTimeScale)
        .OnStart(() => { PlayClip(ShowSound); });
    }
    else {
      transform.localPosition = _transformStartPosition;
      transform.DOMove(ShowFrom, ShowDuration).From().SetDelay(ShowDelay).SetUpdate(UpdateType.Normal, IgnoreTimeScale)
        .OnStart(() => { PlayClip(ShowSound); });
    }
  }

  private void PlayClip(AudioClip audioClip) {
    // Audio is optional: with no AudioSource on the object, the sounds are skipped.
    if (_source == null) {
      return;
    }
    _source.PlayOneShot(audioClip);
  }

  public void Hide(bool disable) {
    // The object must be active, since a coroutine cannot start on an inactive GameObject.
    StartCoroutine(HideInternal(disable));
  }

  private IEnumerator HideInternal(bool disable) {
    if (rectTransform != null) {
      rectTransform.DOAnchorPos(HideTo, HideDuration).SetDelay(HideDelay).SetUpdate(UpdateType.Normal, IgnoreTimeScale)
        .OnStart(() => { PlayClip(HideSound); });
    }
    else {
      transform.DOMove(HideTo, HideDuration).SetDelay(HideDelay).SetUpdate(UpdateType.Normal, IgnoreTimeScale)
        .OnStart(() => { PlayClip(HideSound); });
    }

    // Waits in unscaled time by polling realtimeSinceStartup each frame, so HideDelay 0.5 and
    // HideDuration 1 deactivate the object about 1.5 real seconds after Hide, even at time scale
    // zero.
    yield return StartCoroutine(WaitForRealtimeSeconds(HideDelay + HideDuration));

    if (disable) {
      this.gameObject.SetActive(false);
    }
  }

  private IEnumerator WaitForRealtimeSeconds(float seconds) {
    float startTime = Time.realtimeSinceStartup;
    while (startTime + seconds > Time.realtimeSinceStartup) {
      yield return null;
    }
  }
}
