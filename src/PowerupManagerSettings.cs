using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Хранилища для настроек PowerupManager
/// </summary>
[CreateAssetMenu]
public class PowerupManagerSettings : ScriptableObject
{
    /// <summary>
    /// Продолжительность мигания до наступления гонки
    /// </summary>
    public float ActivateBlinkTime;
    /// <summary>
    /// Продолжительность мигания у призрака пока не закончится
    /// </summary>
    public float DeactivateBlinkTime;
    /// <summary>
    /// Звук подбора повера
    /// </summary>
    public AudioClip CollectAudio;
    /// <summary>
    /// Звуковой микшер для управления звуками повера
    /// </summary>
    public AudioMixerGroup AudioMixer;
}
