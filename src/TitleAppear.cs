/*
 * Sets the recording buttons from the Everyplay state, then runs the intro only when the
 * ShowStartAnimation preference is 1. The intro fades the background out and later unmutes the
 * music and hides the background; without it, that happens almost at once.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TitleAppear : MonoBehaviour
{
    [SerializeField] private GameObject Title;
    [SerializeField] private Image AppearBackground;

    [SerializeField] private GameObject EveryplayRecordBtn;
    [SerializeField] private GameObject EveryplayStopRecordBtn;

    public UnityEvent OnStartAnimation;

    private void Start()
    {
        EveryplayRecordBtn.SetActive(!Everyplay.IsRecording());
        EveryplayStopRecordBtn.SetActive(Everyplay.IsRecording());

        var showAnimation = PlayerPrefs.GetInt("ShowStartAnimation", 0) == 1;
        // Cleared at once, so the intro plays only on the first load after the flag is set.
        PlayerPrefs.SetInt("ShowStartAnimation", 0);

        if (showAnimation)
        {
            AppearBackground.gameObject.SetActive(true);

            AppearBackground.DOFade(0, 1).SetDelay(1);
            // A relative change of 0 leaves alpha as it is, so this tween only times the finish at
            // 4.5 seconds.
            AppearBackground.DOFade(0, 1).SetRelative().SetDelay(3.5f).OnComplete(
                  () =>
                  {
                      StartCoroutine(AnimationComplete());
                  });

            OnStartAnimation.Invoke();
        }
        else
        {
            StartCoroutine(AnimationComplete());
        }
    }

    private IEnumerator AnimationComplete()
    {
        yield return new WaitForSeconds(0.1f);
        MusicManager.Instance.Mute = false;
        AppearBackground.gameObject.SetActive(false);
    }
}
