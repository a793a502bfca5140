/*
 * Makes the Glow sprite pulse forever, fading toward half alpha and back each second.
 */
using UnityEngine;
using DG.Tweening;

public class CoinAnimation : MonoBehaviour {

  public SpriteRenderer Glow;
  public SpriteRenderer Shine;

	// Use this for initialization
	void Start () {
    Glow.DOFade(0.5f, 1f).SetLoops(-1, LoopType.Yoyo);
	}
}
