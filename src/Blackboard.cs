/*
 * Holds named values of any type for behaviour-tree nodes and for car settings. It survives Unity
 * serialization by copying entries into three parallel string lists. Before serialization, only
 * values whose exact runtime type has a registered IValueSerializer are written out. After
 * deserialization, the dictionary is rebuilt by resolving each saved type name through several
 * assembly lookups. Entries whose type can't be resolved, or that have no serializer, are dropped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class Blackboard : MonoBehaviour, ISerializationCallbackReceiver
{
    /// <summary>
    /// Unity does not serialize a Dictionary, so this field lives only at runtime and is mirrored
    /// through the lists below.
    /// </summary>
    private Dictionary<string, object> _container = new Dictionary<string, object>();

    /// <summary>
    /// Lookup is by exact GetType(), so only these six types are saved; any other type, including a
    /// subclass, is not.
    /// </summary>
    private static Dictionary<Type, IValueSerializer> _serializers;

    /// <summary>
    /// Index i of _keys, _types and _values together describe one entry (key, type full name,
    /// text). The lists are public so that Unity serializes them.
    /// </summary>
    public List<string> _keys = new List<string>();
    public List<string> _types = new List<string>();
    public List<string> _values = new List<string>();

    static Blackboard()
    {
        _serializers = new Dictionary<Type, IValueSerializer>();
        _serializers.Add(typeof(int), new IntSerializer());
        _serializers.Add(typeof(float), new FloatSerializer());
        _serializers.Add(typeof(bool), new BooleanSerializer());
        _serializers.Add(typeof(string), new StringSerializer());
        _serializers.Add(typeof(KeyCode), new KeyCodeSerializer());
        _serializers.Add(typeof(Vector3), new Vector3Serializer());
    }

    public Dictionary<string, object> Entries
    {
        get { return _container; }
    }

    #region Add
    /// <summary>
    /// Adds the entry or overwrites it; a null value is stored as well.
    /// </summary>
    public void SetValue(string name, object value)
    {
        if (_container.ContainsKey(name))
        {
            _container[name] = value;
        }
        else
        {
            _container.Add(name, value);
        }
    }

    public void SetValue<T>(string name, T value)
    {
        if(_container.ContainsKey(name))
        {
            _container[name] = value;
        }
        else
        {
            _container.Add(name, value);
        }
    }
    #endregion

    #region Get
    public object GetValue(string name)
    {
        if (_container.ContainsKey(name))
        {
            return _container[name];
        }
        return null;
    }

    /// <summary>
    /// The cast is an unbox, which needs the exact stored type. After SetValue("Speed", 5),
    /// GetValue&lt;float&gt;("Speed") logs an InvalidCastException and returns 0. A missing key
    /// also returns default(T), with no log.
    /// </summary>
    public T GetValue<T>(string name)
    {
        try
        {
            if (_container.ContainsKey(name))
            {
                return (T)_container[name];
            }
        }
        catch(Exception e)
        {
            Debug.LogError(e);
            return default(T);
        }


        return default(T);
    }
    #endregion


    /// <summary>
    /// Removing a key that isn't present does nothing.
    /// </summary>
    public void RemoveValue(string keyToRemove)
    {
        _container.Remove(keyToRemove);
    }

    public void OnBeforeSerialize()
    {
        // The lists are rebuilt from scratch each time, so removed keys don't linger.
        _keys.Clear();
        _types.Clear();
        _values.Clear();

        foreach(var keyValue in _container)
        {
            IValueSerializer serializer;
            // A null value has no type to save by, so its entry is dropped like other unsaved ones.
            if (keyValue.Value != null && _serializers.TryGetValue(keyValue.Value.GetType(), out serializer))
            {
                _keys.Add(keyValue.Key);
                _values.Add(serializer.Serialize(keyValue.Value));
                _types.Add(keyValue.Value.GetType().FullName);
            }
        }
    }

    public void OnAfterDeserialize()
    {
        // Replaces the whole dictionary, so runtime entries with unsaved types are lost on each
        // deserialize.
        _container = new Dictionary<string, object>();
        for(int i = 0; i!= _keys.Count; ++i)
        {
            IValueSerializer serializer;
            // Type.GetType with a bare full name searches only the calling assembly and the core
            // library, so engine types need the fallbacks below.
            Type logicalType = Type.GetType(_types[i]);

            if (logicalType == null)
            {
                if(_types[i].Contains("."))
                {
                    // Treats the text before the first dot as an assembly name;
                    // "UnityEngine.Vector3" tries the assembly "UnityEngine".
                    string assemblyName = _types[i].Substring(0, _types[i].IndexOf('.'));
                    Assembly assembly = Assembly.Load(assemblyName);
                    if(assembly == null) { return; }
                    logicalType = assembly.GetType(_types[i]);
                }

                if (logicalType == null)
                {
                    // As a last resort, searches each assembly referenced by this one.
                    Assembly currentAssembly = Assembly.GetExecutingAssembly();
                    AssemblyName[] referencedAssemblies = currentAssembly.GetReferencedAssemblies();

                    foreach (AssemblyName assemblyName in referencedAssemblies)
                    {
                        Assembly assembly = Assembly.Load(assemblyName);
                        if (assembly != null)
                        {
                            logicalType = assembly.GetType(_types[i]);
                        }
                    }
                }
            }

            // Entries whose type can't be found are skipped without any log.
            if (logicalType == null)
            {
                continue;
            }

            // A resolved type with no registered serializer is also skipped.
            if (_serializers.TryGetValue(logicalType, out serializer))
            {
                _container.Add(_keys[i], serializer.Deserialize(_values[i]));
            }
        }
    }
}
