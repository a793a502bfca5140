// Stand-in for Unity's UnityEngine.GameObject (components, activation, Find, messages), written from the
// game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _prefab;
        internal bool _persistent;
        private Transform _transform;

        public GameObject(string name)
        {
            _name = name;
            Attach(new Transform());
            Engine.Register(this);
        }

        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and reports an error otherwise.
        /// </summary>
        public int layer { get; set; }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
        }

        /// <summary>A prefab and everything under it stay out of the scene.</summary>
        internal bool InScene
        {
            get { return !_destroyed && (_transform._parent == null ? !_prefab : _transform._parent.gameObject.InScene); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf != value)
            {
                _activeSelf = value;
                Engine.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the [RequireComponent] types first; Awake and OnEnable follow at once when the object is
        /// active in the scene.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { require.m_Type0, require.m_Type1 })
                {
                    if (required != null && !_components.Exists(required.IsInstanceOfType))
                    {
                        AddComponent(required);
                    }
                }
            }
            Component component = Attach((Component)Activator.CreateInstance(type));
            Engine.Refresh(this);
            return component;
        }

        /// <summary>A RectTransform takes the place of the Transform (add it before parenting).</summary>
        internal Component Attach(Component component)
        {
            component._gameObject = this;
            if (component is Transform && _transform != null)
            {
                _components[0] = component;
            }
            else
            {
                _components.Add(component);
            }
            _transform = component as Transform ?? _transform;
            return component;
        }

        public T GetComponent<T>()
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            Collect(found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>This object first, then its children depth first; inactive ones only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive, false);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive, bool selfOnly)
        {
            if (!selfOnly && !includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in _components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            if (!selfOnly)
            {
                foreach (Transform child in _transform._children)
                {
                    child.gameObject.Collect(found, includeInactive, false);
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t._parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>An active scene object with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's Find also reads a name containing '/' as a path
            // through the hierarchy.
            return Engine.Objects().Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null here, unlike Unity, which throws for a tag missing from
            // the tag manager.
            return Engine.Objects().Find(go => go.tag == tag && go.activeInHierarchy);
        }

        public void SendMessage(string methodName, object value)
        {
            Message(methodName, value, true, SendMessageOptions.RequireReceiver, false);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Message(methodName, value, true, options, false);
        }

        /// <summary>
        /// Calls the method on every component of this object (and its children for a broadcast);
        /// inactive objects get nothing.
        /// </summary>
        internal void Message(string methodName, object value, bool hasValue, SendMessageOptions options, bool broadcast)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in broadcast ? GetComponentsInChildren<Component>() : _components.ToArray())
            {
                received |= Engine.Call(c, methodName, value, hasValue);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
