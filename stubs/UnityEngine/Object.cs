// Stand-in for Unity's UnityEngine.Object (names, destroyed-equals-null, Destroy, Instantiate, Find),
// written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string _name = "";
        internal bool _destroyed;

        /// <summary>A component shares its GameObject's name, as in Unity.</summary>
        public string name
        {
            get { Component c = this as Component; return c == null ? _name : c.gameObject._name; }
            set { Component c = this as Component; if (c == null) { _name = value; } else { c.gameObject._name = value; } }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x._destroyed;
            bool yNull = (object)y == null || y._destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            // Equals is plain reference equality here; Unity's Equals follows the == rule, so a
            // destroyed object equals null.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.DestroyLater(obj);
        }

        /// <summary>Marks the object; LoadScene keeps every hierarchy whose root is marked.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Component c = target as Component;
            GameObject go = c != null ? c.gameObject : (GameObject)target;
            go._persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, true, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>The first component of that type on an active scene object, or null.</summary>
        public static Object FindObjectOfType(Type type)
        {
            return Engine.Active<Component>().Find(type.IsInstanceOfType);
        }

        #region Instantiate
        /// <summary>
        /// Copies as Unity's serialization does: a GameObject with its children and a new instance of
        /// each component, the serialized fields copied and references into the copy re-pointed.
        /// </summary>
        private static Object Clone(Object original, bool setPose, Vector3 position, Quaternion rotation)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            if (source == null)
            {
                Object plain = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, plain, new Dictionary<Object, Object>());
                plain.name = original.name + "(Clone)";
                return plain;
            }

            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObject(source, map);
            foreach (Object o in map.Keys)
            {
                (o as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            foreach (Object o in map.Values)
            {
                (o as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            }
            copy.name = source.name + "(Clone)";
            copy.transform._parent = null;
            copy.transform.localPosition = setPose ? position : source.transform.position;
            copy.transform.localRotation = setPose ? rotation : source.transform.rotation;
            Engine.Refresh(copy);
            return component != null ? map[component] : copy;
        }

        /// <summary>
        /// Makes the copy's objects and empty components, children too; the fields (Transform links
        /// and poses included) are copied afterwards, re-pointed through the map.
        /// </summary>
        private static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy._activeSelf = source.activeSelf;
            map[source] = copy;
            foreach (Component c in source._components)
            {
                map[c] = c.GetType() == typeof(Transform) ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform child in source.transform._children)
            {
                CopyObject(child.gameObject, map);
            }
            return copy;
        }

        /// <summary>Marks a field value that serialization does not carry: the copy keeps its own.</summary>
        private static readonly object Keep = new object();

        /// <summary>Engine types copy all their state; script types their public and [SerializeField] fields.</summary>
        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object) && t != typeof(Component) && t != typeof(ValueType) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked [NonSerialized] are copied here, whereas Unity's
                    // serialization skips them and leaves the clone's own value.
                    if (f.IsInitOnly || !(engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    {
                        continue;
                    }
                    object value = CopyValue(f.GetValue(from), map);
                    if (value != Keep)
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                // A null stays null here, whereas Unity's serializer turns a null array, list or
                // serializable-class field into an empty or new instance in the clone.
                return null;
            }
            Object obj = value as Object;
            if (obj != null)
            {
                Object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal || value is Type)
            {
                return value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array newArray = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return newArray;
            }
            IList list = value as IList;
            if (list != null && t.IsGenericType)
            {
                IList newList = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    newList.Add(CopyValue(item, map));
                }
                return newList;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate) && t.Assembly != typeof(object).Assembly)
            {
                object copy = t.IsValueType ? value : Activator.CreateInstance(t, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return t.IsValueType ? value : Keep;
        }
        #endregion
    }
}
