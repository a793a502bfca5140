using System;
using System.Collections.Generic;
using UnityEngine;
using TypeReferences;

/// <summary>
/// Runs collected power-ups: starts their effects, ends them after TimeLength, on a conflict or on
/// a crash (EndOnCrash), and shows them on the main car (blink, ghost) and in the sound.
/// </summary>
public class PowerupManager : Singleton<PowerupManager>
{
    [SerializeField] private PowerupManagerSettings _settings;
    /// <summary>
    /// Kept disabled; enabled while the ghost effect (PEVisualGhost) is active.
    /// </summary>
    [SerializeField] private GhostSound _ghostSound;

    /// <summary>
    /// One shared effect object per effect type, made on first request (possibly before Awake).
    /// </summary>
    private readonly Dictionary<Type, PowerupEffect> _effects = new Dictionary<Type, PowerupEffect>();
    /// <summary>
    /// Active power-ups with their activation time (Time.time).
    /// </summary>
    private readonly Dictionary<Powerup, float> _activePowerups = new Dictionary<Powerup, float>();

    private AudioSource _audio;
    private MainCarMaterialSwitcher _carMaterial;

    private void Awake()
    {
        _audio = gameObject.AddComponent<AudioSource>();
        _audio.outputAudioMixerGroup = _settings.AudioMixer;
    }

    private void Start()
    {
        GameStateEvents.Instance.Crashed += OnCrashed;
    }

    private void OnDestroy()
    {
        GameStateEvents.Instance.Crashed -= OnCrashed;
    }

    private void Update()
    {
        foreach (Powerup powerup in new List<Powerup>(_activePowerups.Keys))
        {
            if (Time.time - _activePowerups[powerup] >= powerup.TimeLength)
                EndPowerup(powerup);
        }

        _ghostSound.enabled = GetPowerupEffect<PEVisualGhost>().IsActive;

        // The car is known from the first pick-up on; a destroyed car compares equal to null.
        if (_carMaterial != null)
            ShowOnCar();
    }

    public T GetPowerupEffect<T>() where T : PowerupEffect
    {
        return (T)GetPowerupEffect(typeof(T));
    }

    public PowerupEffect GetPowerupEffect(Type type)
    {
        PowerupEffect effect;
        if (!_effects.TryGetValue(type, out effect))
        {
            effect = (PowerupEffect)Activator.CreateInstance(type);
            _effects.Add(type, effect);
        }
        return effect;
    }

    public bool IsPowerupActive(Powerup powerup)
    {
        return _activePowerups.ContainsKey(powerup);
    }

    /// <summary>
    /// Time.time when the power-up was (last) collected; only for an active power-up.
    /// </summary>
    public float PowerupActivationTime(Powerup powerup)
    {
        return _activePowerups[powerup];
    }

    /// <summary>
    /// Called by a collected PowerupItem. Active power-ups it conflicts with end first; collecting
    /// an active one starts its effects again and restarts its time.
    /// </summary>
    public void ActivatePowerup(Powerup powerup)
    {
        _audio.PlayOneShot(_settings.CollectAudio);
        _carMaterial = FindObjectOfType<MainCarMaterialSwitcher>();

        foreach (Powerup active in new List<Powerup>(_activePowerups.Keys))
        {
            if (active != powerup &&
                (powerup.ConflictWith.Contains(active) ||
                 powerup.ConflictWithGroup.Exists(group => group.Powerups.Contains(active))))
                EndPowerup(active);
        }

        _activePowerups[powerup] = Time.time;
        foreach (ClassTypeReference effect in powerup.Effects)
            GetPowerupEffect(effect).Start();
    }

    /// <summary>
    /// Removed before its effects end, so Ended handlers already see it inactive.
    /// </summary>
    private void EndPowerup(Powerup powerup)
    {
        _activePowerups.Remove(powerup);
        foreach (ClassTypeReference effect in powerup.Effects)
            GetPowerupEffect(effect).End();
    }

    private void OnCrashed()
    {
        foreach (Powerup powerup in new List<Powerup>(_activePowerups.Keys))
        {
            if (powerup.EndOnCrash)
                EndPowerup(powerup);
        }
    }

    /// <summary>
    /// Each power-up blinks in its BlinkColor for ActivateBlinkTime after collection; a ghost one
    /// then shows the ghost material and blinks again for its last DeactivateBlinkTime. Blink wins
    /// over ghost, ghost over normal.
    /// </summary>
    private void ShowOnCar()
    {
        MainCarMaterialState state = MainCarMaterialState.Normal;
        foreach (KeyValuePair<Powerup, float> active in _activePowerups)
        {
            Powerup powerup = active.Key;
            float activeTime = Time.time - active.Value;
            bool blink = activeTime < _settings.ActivateBlinkTime;
            if (powerup.Effects.Exists(effect => GetPowerupEffect(effect) is PEVisualGhost))
            {
                blink |= powerup.TimeLength - activeTime < _settings.DeactivateBlinkTime;
                if (!blink && state == MainCarMaterialState.Normal)
                    state = MainCarMaterialState.Ghost;
            }
            if (blink)
            {
                state = MainCarMaterialState.Blink;
                _carMaterial.BlinkColor = powerup.BlinkColor;
            }
        }
        _carMaterial.State = state;
    }
}
