using UnityEngine;

/// <summary>
/// Singletom class
/// </summary>
/// <typeparam name="T">An instance of type T</typeparam>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;
    public static T Instance
    {
        // Don't use Singleton if object equal null
        get
        {
            // isShuttingDown is a static field of a generic class, so each T has its own flag, set
            // only by that T's OnApplicationQuit. Returning null here keeps the getter from
            // building a new GameObject while the application is closing, so callers must accept
            // null then.
            if (isShuttingDown)
            {
                return null;
            }

            // If instance of singleton object not found, find object among gameobjects
            if (instance == null)
            {
                // Unity's == treats a destroyed object as null, so a destroyed instance is looked
                // up again. FindObjectOfType ignores inactive objects.
                instance = (T)FindObjectOfType(typeof(T));

                // if singleton object not found, create new gameobject
                // and return instance of singleton created object
                if (instance == null)
                {
                    GameObject singleton = new GameObject(typeof(T).ToString());
                    instance = singleton.AddComponent<T>();
                    // Only an instance created here is marked DontDestroyOnLoad. One found in the
                    // scene keeps the scene's lifetime.
                    DontDestroyOnLoad(singleton);
                }
            }

            return instance;
        }
    }

    static private bool isShuttingDown = false;

    void OnApplicationQuit()
    {
        isShuttingDown = true;
    }
}
