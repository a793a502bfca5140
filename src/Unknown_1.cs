using UnityEngine;
using System.Collections.Generic;
using System;

public sealed class SRScenes
{
    private const string _tsInternal = "1.2.2-Unity5";
    private SRScenes()
    {
    }
    public static TypeSafe.Scene Preloader
    {
        get { return __all[0]; }
    }
    public static TypeSafe.Scene Launcher
    {
        get { return __all[1]; }
    }
    public static TypeSafe.Scene main
    {
        get { return __all[2]; }
    }
    public static TypeSafe.Scene Garage
    {
        get { return __all[3]; }
    }
    public static System.Collections.Generic.IList<TypeSafe.Scene>
    All
    {
        get { return __all; }
    }
    /// <summary>
    /// The second argument is the scene index. The properties above read this array by position, so
    /// entries must stay in index order 0 to 3.
    /// </summary>
    private static System.Collections.Generic.IList<TypeSafe.Scene>
    __all =
        new System.Collections.ObjectModel.ReadOnlyCollection<TypeSafe.Scene>
        (
        new TypeSafe.Scene[]
	    {
	        new TypeSafe.Scene("Preloader", 0),
new TypeSafe.Scene("Launcher", 1),
new TypeSafe.Scene("main", 2),
new TypeSafe.Scene("Garage", 3),
	    }
        );
}

public sealed class SRSortingLayers
{
    private const string _tsInternal = "1.2.2-Unity5";
    private SRSortingLayers()
    {
    }
    public static TypeSafe.SortingLayer Default
    {
        get { return __all[0]; }
    }
    public static System.Collections.Generic.IList<TypeSafe.SortingLayer> All
    {
        get { return __all; }
    }
    private static System.Collections.Generic.IList<TypeSafe.SortingLayer>
    __all =
        new System.Collections.ObjectModel.ReadOnlyCollection<TypeSafe.SortingLayer>
        (
        new TypeSafe.SortingLayer[]
	    {
	        new TypeSafe.SortingLayer("Default", 0),
	    }
        );
}

public sealed class SRTags
{
    private const string _tsInternal = "1.2.2-Unity5";
    public const string Untagged = "Untagged";
    public const string Respawn = "Respawn";
    public const string Finish = "Finish";
    public const string EditorOnly = "EditorOnly";
    public const string MainCamera = "MainCamera";
    public const string Player = "Player";
    public const string GameController = "GameController";
    public const string Enemy = "Enemy";
    public const string Score = "Score";
    public const string Record = "Record";
    public const string KmUI = "KmUI";
    public const string StartScene = "StartScene";
    public const string Stoper = "Stoper";
    public const string MainCar = "MainCar";
    private SRTags()
    {
    }
    public static System.Collections.Generic.IList<string> All
    {
        get { return __all; }
    }
    /// <summary>
    /// These strings must match the project's tag names exactly, case included. The list repeats
    /// the constants above and must be kept in step with them.
    /// </summary>
    private static System.Collections.Generic.IList<string>
    __all =
        new System.Collections.ObjectModel.ReadOnlyCollection<string>
        (
        new string[]
	    {
	        "Untagged",
"Respawn",
"Finish",
"EditorOnly",
"MainCamera",
"Player",
"GameController",
"Enemy",
"Score",
"Record",
"KmUI",
"StartScene",
"Stoper",
"MainCar",
	    }
        );
}

[System.AttributeUsage(System.AttributeTargets.Field)]
public class SOMValueAttribute : PropertyAttribute
{
    public readonly Type module;

    public SOMValueAttribute(Type module)
    {
        this.module = module;
    }

    public SOMValueAttribute() 
    {
        // The type is resolved by name at construction. Type.GetType with a bare name searches
        // only the calling assembly and mscorlib and returns null when nothing matches, which
        // leaves module null.
        module = Type.GetType("StringOMatic");
    }

}

public class BooleanSerializer : IValueSerializer
{
	public BooleanSerializer ()
	{

	}
	
	public string Serialize (object value)
	{
		// Produces "True" or "False". Deserialize accepts either one, case-insensitive, and throws
		// FormatException on other text such as "1".
		return (string)System.Convert.ChangeType(value, System.TypeCode.String);
	}
	
	public object Deserialize (string value)
	{
		return System.Convert.ChangeType(value, System.TypeCode.Boolean);
	}
}

public static class CallbackHelper
{
    public static System.Type getCallbackType()
    {
        return typeof(Callback);
    }
        
    public static System.Type getCallbackType<T>()
    {
        return typeof(Callback<T>);   
    }
    
    public static System.Type getCallbackType<T, U>()
    {
        return typeof(Callback<T, U>);   
    }
    
    public static System.Type getCallbackType<T, U, V>()
    {
        return typeof(Callback<T, U, V>);   
    }
}

public class FloatSerializer : IValueSerializer
{
	public FloatSerializer ()
	{
	}
	
	public string Serialize (object value)
	{
		// Both directions follow the current culture. 1.5 is written as "1,5" where the decimal
		// separator is a comma, and it reads back only under a culture with the same separator.
		return (string)System.Convert.ChangeType(value, System.TypeCode.String);
	}
	
	public object Deserialize (string value)
	{
		return System.Convert.ChangeType(value, System.TypeCode.Single);
	}
}

public class IntSerializer : IValueSerializer
{
	public IntSerializer ()
	{
	}
	
	public string Serialize (object value)
	{	
		return (string)System.Convert.ChangeType(value, System.TypeCode.String);
	}
	
	public object Deserialize (string value)
	{
		// Throws FormatException on text such as "1.5" and OverflowException for values outside
		// the Int32 range.
		return System.Convert.ChangeType(value, System.TypeCode.Int32);
	}
}

public class KeyCodeSerializer : IValueSerializer
{
	public KeyCodeSerializer ()
	{
	}
	
	public string Serialize (object value)
	{
		// Writes the enum member name. Deserialize expects that exact name.
		return value.ToString();
	}
	
	public object Deserialize (string value)
	{
		// Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name. A
		// numeric string is also accepted.
		return System.Enum.Parse(typeof(KeyCode), value);
	}
}

/// <summary>
/// Object pool.
/// Will help to tekeep gabbage collection time
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public GameObject Prefab;// to pool
    public bool FixedSize;  // control the size of the pool, if false, size of the pool will increase with every need and never decrease
    public int InitCount = 10; // initial pool size

    Dictionary<GameObject, bool> _pool = new Dictionary<GameObject, bool>(); // pool dictionary (bool, when the poolobject in use)

    void Awake()
    {
        // An InitCount of zero or less leaves the pool empty. The first Retain then creates an
        // object on demand, or returns null when FixedSize is set.
        for (var i = 0; i < InitCount; ++i) // add the object to the pool, set false to make pool object not active
        {
            var go = Create();
            _pool.Add(go, false);
        }
    }

    GameObject Create() // instantiate object
    {
        GameObject go = (GameObject)Instantiate(Prefab);
        // Clones are children of the pool, so destroying the pool's GameObject destroys them as
        // well.
        go.transform.parent = transform;
        PoolObjectInitializer[] pois = go.GetComponents<PoolObjectInitializer>();
        foreach (PoolObjectInitializer poi in pois)
        {
            // Fresh instances go through Deinit too, so every free object is in the same state
            // whether it was just created or handed back by Free.
            poi.Deinit();
        }
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Init cloned object
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="rot"></param>
    /// <param name="obj"></param>
    static void initObject(Vector3 pos, Quaternion rot, GameObject obj)
    {
        Transform ObjTransfrom = obj.transform;
        // Position and rotation are set before Init and activation, so components see the final
        // pose when they initialise and the object appears there when it is shown.
        ObjTransfrom.position = pos;
        ObjTransfrom.rotation = rot;

        PoolObjectInitializer[] pois = obj.GetComponents<PoolObjectInitializer>();
        foreach (PoolObjectInitializer poi in pois)
        {
            poi.Init();
        }
        // Activation comes last, so OnEnable on the object's components runs after every Init has
        // finished.
        obj.SetActive(true);
    }
    /// <summary>
    /// Retain a presentation of prefab 
    /// </summary>
    /// <param name="pos">Position for a new gameobject</param>
    /// <param name="rot">Rotation for a new gameobject</param>
    /// <returns>New GameObject</returns>
    public GameObject Retain(Vector3 pos, Quaternion rot)
    {
        GameObject obj = null;
        // Linear scan over the dictionary. The first free entry found wins, so which object comes
        // back has no set link to the order of Free calls. The cost grows with the pool size.
        foreach (var kvp in _pool)
        {
            if (!kvp.Value)
            {
                obj = kvp.Key;
                break;
            }
        }

        if (obj != null)
        {
            _pool[obj] = true;
            initObject(pos, rot, obj);

            return obj.gameObject;
        }
        else
        {
            // A full fixed-size pool returns null, so callers must handle a null result.
            if (FixedSize)
                return null;

            obj = Create();
            // Growth is permanent. The new object stays in the pool after Free, and nothing here
            // ever removes entries.
            _pool.Add(obj, true);
            initObject(pos, rot, obj);
            return obj;
        }
   }
    /// <summary>
    /// Returns the object to the pool, for its reuse
    /// </summary>
    /// <param name="obj"></param>
    public void Free(GameObject obj)
    {
        // The indexer adds keys it does not know. Freeing an object that did not come from this
        // pool therefore puts it into the pool as a free entry. Freeing the same object twice just
        // runs Deinit again.
        _pool[obj] = false;
        PoolObjectInitializer[] pois = obj.GetComponents<PoolObjectInitializer>();
        foreach (PoolObjectInitializer poi in pois)
        {
            poi.Deinit();
        }
        obj.SetActive(false);
    }
}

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

public class StringSerializer : IValueSerializer
{
	public StringSerializer ()
	{
	}
	
	public string Serialize (object value)
	{
		// The cast throws InvalidCastException for any value that is not a string. null passes
		// through as null.
		return (string)value;
	}
	
	public object Deserialize (string value)
	{
		return value;
	}
}

/// <summary>
/// Make a touch object a game objecton the scene
/// </summary>
public struct TouchEvent
{
    public TouchEvent(TouchableComponent owner, Vector2 wPos, Vector3 sPos, int finger)
    {
        Owner = owner;
        WorldPosition = wPos;
        ScreenPosition = sPos;
        Finger = finger;
    }

    /// <summary>
    /// Position of touch object on the camera
    /// </summary>
    public Vector2 WorldPosition; 
    /// <summary>
    /// Screen poition
    /// </summary>
    public Vector3 ScreenPosition;
    /// <summary>
    /// Finger id
    /// </summary>
    public int Finger;
    /// <summary>
    /// Touch owner, 
    /// </summary>
    public TouchableComponent Owner;
}

public class Vector3Serializer : IValueSerializer
{
	public Vector3Serializer ()
	{
	}
	
	public string Serialize (object value)
	{
		var vector = (Vector3)value;
		
		// Invariant culture keeps '.' as the decimal point, so the comma only separates
		// components: (1.5, 0, -2) becomes "1.5,0,-2".
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", vector.x, vector.y, vector.z);
	}
	
	public object Deserialize (string value)
	{
		// Fewer than three parts throws IndexOutOfRangeException. Parts after the third are
		// ignored.
		var components = value.Split(',');
		var vector = new Vector3(
			float.Parse(components[0], System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(components[1], System.Globalization.CultureInfo.InvariantCulture),
			float.Parse(components[2], System.Globalization.CultureInfo.InvariantCulture)
		);
		
		return vector;
	}
}
public enum ActionResult
{
    Success,
    Fail,
    Running   
}
public enum AdvertisingReward
{
    /// <summary>
    /// Each value equals the number in its name, so (int)Heart2 is 2.
    /// </summary>
    Heart1 = 1,
    Heart2 = 2,
    Heart3 = 3
}
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T,U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
public enum CaptureMethod
{
    AppCapture_Asynch,
    AppCapture_Synch            ,
    ReadPixels_Asynch,
    ReadPixels_Synch,
    RenderToTex_Asynch,
    RenderToTex_Synch,
}
public enum CarType
{
    /// <summary>
    /// Default is the first member, so it is the value of any CarType field that was never set.
    /// </summary>
    Default,
    Police,
    Limo,
    Cortage,
    AutoTruck,
    Other
}
public enum CrashReason
{
    TrainFlatten,
    CarAccident,
    Pit
}
/// <summary>
/// Garage is the first member, so it is the value of any GameState field that was never set.
/// </summary>
public enum GameState
{
    Garage,
    MainMenu,
    Playing,
    GameOver
}
public interface IBehaviourAction
{
    ActionResult Process();
}
public interface ICrashEventHandler
{
    /// <summary>
    /// Вызывается при столкновении с препятствием
    /// </summary>
    /// <param name="reason"></param>
    void Crash(CrashReason reason);
}

/// <summary>
/// Implicitly controls the output of information in the console depending on the implementation of this interface in inheritance
/// </summary>
public interface IDebugExtension
{
    /// <summary>
    /// For ease of debugging, you can define a prefix for debug output
    /// </summary>
    string DebugPrefix { get; }

    /// <summary>
    /// Flag indicating debug output to the console
    /// </summary>
    bool ShowDebugLog { get; }

}

public interface IEndBrakeHandler : UnityEngine.EventSystems.IEventSystemHandler
{
    /// <summary>
    /// Вызывается при окончании торможения машины
    /// </summary>
    void OnEndBrake();

}

public interface IReviveEventHandler
{
    /// <summary>
    /// Вызывается при воскрешении аватара
    /// </summary>
    void Revive();
}

/// <summary>
/// Interfaces deriving from IEventSystemHandler can be sent to a GameObject's components with
/// ExecuteEvents.
/// </summary>
public interface IScoreEventHandler : UnityEngine.EventSystems.IEventSystemHandler
{
    void OnScore(int count);
}

public interface ISpawn : UnityEngine.EventSystems.IEventSystemHandler
{
    void OnSpawn(string prefab);
}

public interface ISpawnParametersReciever
{
    void OnSpawn(SpawnParameters parameters);
}

public interface IStartBrakeHandler : UnityEngine.EventSystems.IEventSystemHandler
{
    /// <summary>
    /// Вызывается при начале торможения машины
    /// </summary>
    void OnStartBrake();
}

public interface IStartPlayEventHandler : UnityEngine.EventSystems.IEventSystemHandler
{
    void OnStartPlay();
}

public interface IStopTrigger
{
    bool ShouldStop { get; }
}

/// <summary>
/// Обрабатывает события тачей, при касании объекта
/// </summary>
public interface ITouchable
{
    /// <summary>
    /// Получить слой для обработки объектов при касании
    /// </summary>
    /// <returns></returns>
    int getLayer();
    /// <summary>
    /// Срабатывает при нажатии мышкой или пальцем на ITouchable
    /// </summary>
    /// <param name="sPos"></param>
    /// <param name="wPos"></param>
    /// <param name="fingerId"></param>
	void TouchBegun(Vector3 sPos, Vector3 wPos, int fingerId);
    /// <summary>
    /// Срабатывает при удержании мышкой или пальцем ITouchable
    /// </summary>
    /// <param name="sPos"></param>
    /// <param name="wPos"></param>
    /// <param name="fingerId"></param>
    /// <param name="time"></param>
    void TouchHold(Vector3 sPos, Vector3 wPos, int fingerId, float time);
    /// <summary>
    /// Срабатывает при завершении касания мышкой или пальцем ITouchable
    /// </summary>
    /// <param name="sPos"></param>
    /// <param name="wPos"></param>
    /// <param name="fingerId"></param>
    /// <param name="time"></param>
    void TouchEnd(Vector3 sPos, Vector3 wPos, int fingerId, float time);

}

public interface IValueSerializer
{
	string Serialize(object value);
	object Deserialize(string value);
}
public enum MainCarMaterialState
{
    Normal,
    Ghost,
    Blink
}
// Platform-specific interface that defines all of the SDK methods
// Documentations are available on OneSignal.cs class
public interface OneSignalPlatform
{
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);

    void RegisterForPushNotifications();

    void SendTag(string tagName, string tagValue);

    void SendTags(IDictionary<string, string> tags);

    void GetTags();

    void DeleteTag(string key);

    void DeleteTags(IList<string> keys);

    void IdsAvailable();

    void SetSubscription(bool enable);

    void PostNotification(Dictionary<string, object> data);

    void SyncHashedEmail(string email);

    void PromptLocation();
}
public interface PoolObjectInitializer
{
    /// <summary>
    /// Метод вызывается при чтении объекта из пула
    /// </summary>
    void Init();

    /// <summary>
    /// Метод вызывается при добавлении объекта в пул
    /// </summary>
    void Deinit();
}
public delegate void SROptionsPropertyChanged(object sender, string propertyName);
public static class SocialIds
{
	public const string achievement_crash_with_limo_200 = "ACHIEVEMENT_CRASH_WITH_LIMO_200_ID";
	public const string achievement_fly_to_river = "ACHIEVEMENT_FLY_TO_RIVER_ID";
	public const string achievement_crash_with_cortage_200 = "ACHIEVEMENT_CRASH_WITH_CORTAGE_200_ID";
	public const string achievement_crash_with_police_200 = "ACHIEVEMENT_CRASH_WITH_POLICE_200_ID";
	public const string achievement_buy_cars_810 = "ACHIEVEMENT_BUY_CARS_810_ID";
	public const string achievement_buy_cars_57 = "ACHIEVEMENT_BUY_CARS_57_ID";
	public const string achievement_crash_with_limo_100 = "ACHIEVEMENT_CRASH_WITH_LIMO_100_ID";
	public const string achievement_1_km_without_changing_the_lane = "ACHIEVEMENT_1_KM_WITHOUT_CHANGING_THE_LANE_ID";
	public const string achievement_crash_with_cortage_5 = "ACHIEVEMENT_CRASH_WITH_CORTAGE_5_ID";
	public const string achievement_crash_with_cortage_100 = "ACHIEVEMENT_CRASH_WITH_CORTAGE_100_ID";
	public const string achievement_7_km_without_pressing_the_brake_pedal = "ACHIEVEMENT_7_KM_WITHOUT_PRESSING_THE_BRAKE_PEDAL_ID";
	public const string achievement_crossed_25_intersections = "ACHIEVEMENT_CROSSED_25_INTERSECTIONS_ID";
	public const string achievement_buy_cars_24 = "ACHIEVEMENT_BUY_CARS_24_ID";
	public const string achievement_crossed_150_lanes = "ACHIEVEMENT_CROSSED_150_LANES_ID";
	public const string achievement_crossed_30_lanes = "ACHIEVEMENT_CROSSED_30_LANES_ID";
	public const string achievement_crossed_20_railroad_lanes = "ACHIEVEMENT_CROSSED_20_RAILROAD_LANES_ID";
	public const string achievement_crash_with_limo_25 = "ACHIEVEMENT_CRASH_WITH_LIMO_25_ID";
	public const string achievement_crash_with_limo_5 = "ACHIEVEMENT_CRASH_WITH_LIMO_5_ID";
	public const string achievement_crossed_100_railroad_lanes = "ACHIEVEMENT_CROSSED_100_RAILROAD_LANES_ID";
	public const string achievement_crossed_1000_lanes = "ACHIEVEMENT_CROSSED_1000_LANES_ID";
	public const string achievement_4_km_without_changing_the_lane = "ACHIEVEMENT_4_KM_WITHOUT_CHANGING_THE_LANE_ID";
	public const string achievement_flip_car = "ACHIEVEMENT_FLIP_CAR_ID";
	public const string achievement_3_km_without_pressing_the_brake_pedal = "ACHIEVEMENT_3_KM_WITHOUT_PRESSING_THE_BRAKE_PEDAL_ID";
	public const string achievement_buy_cars_1113 = "ACHIEVEMENT_BUY_CARS_1113_ID";
	public const string leaderboard_best_score = "LEADERBOARD_BEST_SCORE_ID";
	public const string achievement_crash_with_auto_transporter_5 = "ACHIEVEMENT_CRASH_WITH_AUTO_TRANSPORTER_5_ID";
	public const string achievement_crossed_100_intersections = "ACHIEVEMENT_CROSSED_100_INTERSECTIONS_ID";
	public const string achievement_crash_with_police_5 = "ACHIEVEMENT_CRASH_WITH_POLICE_5_ID";
	public const string achievement_crossed_400_intersections = "ACHIEVEMENT_CROSSED_400_INTERSECTIONS_ID";
	public const string achievement_crash_with_police_25 = "ACHIEVEMENT_CRASH_WITH_POLICE_25_ID";
	public const string achievement_crash_with_auto_transporter_200 = "ACHIEVEMENT_CRASH_WITH_AUTO_TRANSPORTER_200_ID";
	public const string achievement_5_km_without_pressing_the_brake_pedal = "ACHIEVEMENT_5_KM_WITHOUT_PRESSING_THE_BRAKE_PEDAL_ID";
	public const string achievement_crossed_300_railroad_lanes = "ACHIEVEMENT_CROSSED_300_RAILROAD_LANES_ID";
	public const string achievement_crash_with_cortage_25 = "ACHIEVEMENT_CRASH_WITH_CORTAGE_25_ID";
	public const string achievement_crash_with_police_100 = "ACHIEVEMENT_CRASH_WITH_POLICE_100_ID";
	public const string achievement_crash_with_auto_transporter_25 = "ACHIEVEMENT_CRASH_WITH_AUTO_TRANSPORTER_25_ID";
	public const string achievement_8_km_without_changing_the_lane = "ACHIEVEMENT_8_KM_WITHOUT_CHANGING_THE_LANE_ID";
	public const string achievement_crash_with_auto_transporter_100 = "ACHIEVEMENT_CRASH_WITH_AUTO_TRANSPORTER_100_ID";
	}
