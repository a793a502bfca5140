using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Отвечает за включение и выключения эффекта "призрака" в звуках
/// </summary>
public class GhostSound : MonoBehaviour
{
    /// <summary>
    /// Эффекты "Призрака"
    /// </summary>
    public AudioMixerSnapshot[] GhostSnapshots;
    /// <summary>
    /// Эффекты обычного звука
    /// </summary>
    public AudioMixerSnapshot[] NormalSnapshots;

    void OnEnable()
    {
        // Null entries are skipped; each snapshot blends over half a second.
        foreach(var snap in GhostSnapshots)
            if(snap != null)
                snap.TransitionTo(.5f);
    }

    void OnDisable()
    {
        // Runs when the object is disabled, restoring normal mixing with the same half-second
        // blend.
        foreach(var snap in NormalSnapshots)
            if(snap != null)
                snap.TransitionTo(.5f);
    }
}
