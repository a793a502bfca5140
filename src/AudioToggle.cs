/*
 * Each frame drives the mixer's SPitch parameter with the time scale.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioToggle : MonoBehaviour {
  [SerializeField] private AudioMixer Mixer;

  private void Update() {
    Mixer.SetFloat("SPitch", Time.timeScale);
  }
}
