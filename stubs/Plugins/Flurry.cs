// Stand-in for the Flurry analytics plug-in (namespace Analytics): writes each event and its values to the console; no network.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
    /// <summary>
    /// A MonoBehaviour with one instance: found in the scene, or made on a new persistent object.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject(typeof(T).Name);
                        _instance = singleton.AddComponent<T>();
                        DontDestroyOnLoad(singleton);
                    }
                }
                return _instance;
            }
        }
    }

    public interface IAnalytics
    {
        void LogEvent(string eventName, Dictionary<string, string> parameters);
    }

    public sealed class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Debug.Log("Flurry.LogEvent " + eventName + " {" +
                      string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
        }
    }
}
