// Stand-in for Unity's UnityEngine.Audio (AudioMixer, AudioMixerSnapshot, AudioMixerGroup): plain data, written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    /// <summary>
    /// A mixer that keeps its exposed parameters' values; it mixes no sound.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        /// <summary>The value last set under name; false when none was.</summary>
        public bool GetFloat(string name, out float value)
        {
            return _values.TryGetValue(name, out value);
        }
    }

    /// <summary>
    /// A mixer state; a transition to it changes no sound here.
    /// </summary>
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach)
        {
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
