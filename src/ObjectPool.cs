using UnityEngine;
using System.Collections.Generic;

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
        GameObject go = Instantiate(Prefab);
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
        Transform objTransform = obj.transform;
        // Position and rotation are set before Init and activation, so components see the final
        // pose when they initialise and the object appears there when it is shown.
        objTransform.position = pos;
        objTransform.rotation = rot;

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
