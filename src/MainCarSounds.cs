/*
 * Plays the car's engine and event sounds through two AudioSources it adds itself. One carries the
 * continuous idle, move, speed-up and slow-down clips, and the other layers one-shot steer, crash
 * and revive sounds on top. Awake wires both sources to soundGroup and subscribes to steering,
 * OnEnable and OnDisable pair the crash subscription, and Update picks the engine clip each frame
 * from speed and input.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MainCarSounds : MonoBehaviour {
  public AudioClip SteerClip;
  public AudioClip SpeedUpClip;
  public AudioClip SlowDownClip;
  public AudioClip IdleClip;
  public AudioClip MoveClip;
  public AudioClip CrashClip;
  public AudioClip ReviveClip;

  public AudioMixerGroup soundGroup;
  public float Volume;
  public float OneShotVolume;

  private AudioSource _audio;
  private AudioSource _oneShotSource;
  private CarInput _input;
  private CarMove _move;
  private CarSteer _steer;
  private bool _crashPlayed;
  private MainCar _mainCar;

  private void OnEnable() {
    GameStateEvents.Instance.Crashed += OnGameOver;
  }

  private void OnDisable() {
    GameStateEvents.Instance.Crashed -= OnGameOver;
  }

  void Awake() {
    _audio = gameObject.AddComponent<AudioSource>();
    _audio.outputAudioMixerGroup = soundGroup;
    // Volume and OneShotVolume are read only here, so changing them later has no effect on the
    // sources.
    _audio.volume = Volume;

    _oneShotSource = gameObject.AddComponent<AudioSource>();
    _oneShotSource.outputAudioMixerGroup = soundGroup;
    _oneShotSource.volume = OneShotVolume;

    _steer = GetComponentInChildren<CarSteer>();
    _steer.SteeringStarted += PlaySteer;

    _input = GetComponentInChildren<CarInput>();
    _move = GetComponentInChildren<CarMove>();

    _audio.clip = MoveClip;
    _audio.loop = true;
    _audio.Play();
  }

  private void Update() {
    if (_move.Speed <= 0) {
      if (Mathf.Abs(_input.MoveWhenStop) < 0.02f) {
        // The clip checks keep the loop from restarting every frame; an input magnitude under 0.02
        // counts as idle.
        if (_audio.clip != IdleClip) {
          _audio.clip = IdleClip;
          _audio.loop = true;
          _audio.Play();
        }
      }
      else {
        if (_audio.clip != MoveClip) {
          _audio.clip = MoveClip;
          _audio.loop = true;
          _audio.Play();
        }
      }
    }
    else {
      // Only refills a stopped source, so a non-looping speed-up or slow-down clip plays to its
      // end before the move loop resumes.
      if (!_audio.isPlaying) {
        _audio.clip = MoveClip;
        _audio.loop = true;
        _audio.Play();
      }
    }

    if (_input.IsStartCar) {
      PlaySpeedUp();
    }

    if (_input.IsStopCar) {
      PlaySlowDown();
    }
  }

  public void PlayCrash() {
    _oneShotSource.PlayOneShot(CrashClip);
  }

  public void PlaySteer() {
    _oneShotSource.PlayOneShot(SteerClip);
  }

  public void PlaySpeedUp() {
    _audio.clip = SpeedUpClip;
    _audio.loop = false;
    _audio.Play();
  }

  public void PlaySlowDown() {
    _audio.clip = SlowDownClip;
    _audio.loop = false;
    _audio.Play();
  }

  public void PlayRevive() {
    _oneShotSource.PlayOneShot(ReviveClip);
  }

  public void OnGameOver() {
    // The crash sound plays once; nothing in this class clears the flag.
    if (!_crashPlayed) {
      _crashPlayed = true;
      PlayCrash();
      _audio.Stop();
    }
  }
}
