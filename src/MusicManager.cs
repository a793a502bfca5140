using UnityEngine;

/// <summary>
/// Plays the music through the AudioSource on its object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicManager : Singleton<MusicManager>
{
    public bool Mute
    {
        set { GetComponent<AudioSource>().mute = value; }
    }
}
