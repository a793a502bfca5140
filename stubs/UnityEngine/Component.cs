// Stand-in for Unity's UnityEngine.Component and Behaviour, written from the game's callers.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        internal bool _started;
        internal bool _live;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return _gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            _gameObject.Message(methodName, null, false, options, false);
        }

        public void BroadcastMessage(string methodName)
        {
            _gameObject.Message(methodName, null, false, SendMessageOptions.RequireReceiver, true);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            _gameObject.Message(methodName, null, false, options, true);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        /// <summary>Switching it sends OnEnable or OnDisable when the object is active.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Engine.Refresh(gameObject);
                }
            }
        }
    }
}
