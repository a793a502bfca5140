// Stand-in for Unity's player loop and message system, written from the game's callers: the host
// builds scenes, registers assets, steps frames and closes the app (Quit) through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of one frame, unscaled.</summary>
        public static float FrameTime = 1f / 60f;

        /// <summary>Slack for sums of frame times, so a wait of 0.1 s ends on the frame that reaches it.</summary>
        private const float Epsilon = 1e-4f;

        private class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public float At;
            public float Rate;
        }

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        private static int _building;
        private static float _fixedTime;
        private static int _frame;

        public static int Seed
        {
            set { Random.InitState(value); }
        }

        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        public static void RegisterAsset(string path, Object asset)
        {
            _assets[path] = asset;
        }

        /// <summary>
        /// A GameObject kept out of the scene (no messages, not found), with everything parented under
        /// it; Instantiate makes scene copies.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            prefab._prefab = true;
            return prefab;
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// One frame: time, additive loads asked for last frame, Start, the due fixed steps
        /// (FixedUpdate, physics), Update, coroutines, invokes, LateUpdate, then the pending destroys.
        /// </summary>
        public static void Step()
        {
            _frame++;
            float deltaTime = FrameTime * Time.timeScale;
            Time.realtimeSinceStartup += FrameTime;
            Time.time += deltaTime;
            SceneManager.BuildPending(false);
            Broadcast("Start");
            for (_fixedTime += deltaTime; _fixedTime + Epsilon >= Time.fixedDeltaTime; _fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = deltaTime;
            Broadcast("Start");
            Broadcast("Update");
            RunCoroutines();
            RunInvokes();
            Broadcast("LateUpdate");
            for (; _toDestroy.Count > 0; _toDestroy.RemoveAt(0))
            {
                DestroyNow(_toDestroy[0]);
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Drops every object (no messages), scene, asset, coroutine and invoke; resets Time, Input,
        /// the in-memory PlayerPrefs and the Random seed.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects)
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
            }
            _objects.Clear();
            _toDestroy.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _scenes.Clear();
            _assets.Clear();
            SceneManager.BuildPending(true);
            _building = 0;
            _fixedTime = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
            Input.Reset();
            PlayerPrefs.Reset();
            Random.InitState(0);
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool paused)
        {
            Active<Component>().ForEach(c => Call(c, "OnApplicationPause", paused, true));
        }

        /// <summary>The app closes: OnApplicationQuit, then PlayerPrefs are written, as Unity does.</summary>
        public static void Quit()
        {
            Active<Component>().ForEach(c => Call(c, "OnApplicationQuit", null, false));
            PlayerPrefs.Save();
        }

        /// <summary>Components of type T (interfaces too) on scene objects active in hierarchy.</summary>
        internal static List<T> Active<T>()
        {
            var found = new List<T>();
            foreach (GameObject go in _objects)
            {
                if (go.InScene && go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found;
        }

        /// <summary>The scene objects, active or not.</summary>
        internal static List<GameObject> Objects()
        {
            return _objects.FindAll(go => go.InScene);
        }

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        /// <summary>Builds a scene; its objects get Awake and OnEnable once all of them exist.</summary>
        internal static void Build(Action build)
        {
            _building++;
            build();
            _building--;
            foreach (GameObject go in Objects())
            {
                if (go.transform.parent == null)
                {
                    Refresh(go);
                }
            }
        }

        /// <summary>
        /// Brings the object and its children in line with their state: Awake when first active,
        /// OnEnable/OnDisable when a Behaviour starts or stops running. An inactive object's
        /// coroutines end.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            foreach (Component c in go._components.ToArray())
            {
                bool active = go.InScene && go.activeInHierarchy;
                if (active && !c._awoken && _building == 0)
                {
                    c._awoken = true;
                    Call(c, "Awake", null, false);
                    active = go.InScene && go.activeInHierarchy;
                }
                Behaviour b = c as Behaviour;
                bool live = b != null && active && b.enabled && c._awoken;
                if (b != null && live != b._live)
                {
                    b._live = live;
                    _coroutines.ForEach(co => co._done |= !active && co._owner == b);
                    Call(b, live ? "OnEnable" : "OnDisable", null, false);
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (obj != null && !_toDestroy.Contains(obj))
            {
                _toDestroy.Add(obj);
            }
        }

        /// <summary>
        /// OnDisable, then OnDestroy for components that were awake; children too. Objects destroyed
        /// together (a scene that unloads) all still answer until the last OnDestroy has run.
        /// </summary>
        internal static void DestroyNow(params Object[] objects)
        {
            objects = Array.FindAll(objects, obj => !obj._destroyed && !(obj is Transform));
            Component[][] parts = Array.ConvertAll(objects, obj => obj is GameObject ? ((GameObject)obj).GetComponentsInChildren<Component>(true)
                : obj is Component ? new[] { (Component)obj } : new Component[0]);
            var all = new List<Component>();
            Array.ForEach(parts, all.AddRange);
            foreach (Component c in all)
            {
                Behaviour b = c as Behaviour;
                if (b != null && b._live)
                {
                    b._live = false;
                    Call(b, "OnDisable", null, false);
                }
            }
            foreach (Component c in all)
            {
                if (c._awoken)
                {
                    Call(c, "OnDestroy", null, false);
                }
            }
            for (int i = 0; i < objects.Length; i++)
            {
                GameObject go = objects[i] as GameObject;
                Component component = objects[i] as Component;
                foreach (Component c in parts[i])
                {
                    c._destroyed = true;
                    c.gameObject._destroyed |= (object)go != null;
                }
                objects[i]._destroyed = true;
                if ((object)component != null)
                {
                    component.gameObject._components.Remove(component);
                }
                else if ((object)go != null && (object)go.transform._parent != null)
                {
                    go.transform._parent._children.Remove(go.transform);
                }
            }
            _objects.RemoveAll(o => o._destroyed);
        }

        /// <summary>
        /// Calls a message by name on one object, any access level, base classes too; a method with no
        /// parameter takes a sent value as well. Returns whether there was one. What it throws is
        /// logged.
        /// </summary>
        internal static bool Call(object target, string method, object value, bool hasValue)
        {
            MethodInfo[] candidates;
            if (!_methods.TryGetValue((target.GetType(), method), out candidates))
            {
                var list = new List<MethodInfo>();
                for (Type t = target.GetType(); t != null; t = t.BaseType)
                {
                    list.AddRange(Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == method && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters));
                }
                candidates = list.ToArray();
                _methods[(target.GetType(), method)] = candidates;
            }
            MethodInfo found = Array.Find(candidates, m => hasValue && m.GetParameters().Length == 1
                && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                ?? Array.Find(candidates, m => m.GetParameters().Length == 0);
            if (found == null)
            {
                return false;
            }
            try
            {
                IEnumerator routine = found.Invoke(target, found.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
                if (routine != null && target is MonoBehaviour)
                {
                    ((MonoBehaviour)target).StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        /// <summary>Start once for each running MonoBehaviour, the other messages after it.</summary>
        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Active<MonoBehaviour>())
            {
                // An object destroyed before its first frame (e.g. in Awake) gets no Start.
                if (b._live && b._started != (message == "Start") && !_toDestroy.Contains(b.gameObject))
                {
                    b._started = true;
                    Call(b, message, null, false);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { _owner = owner, _routine = routine };
            _coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Runs the routine to its next yield and notes what it waits for: null a frame,
        /// WaitForSeconds scaled time, a Coroutine or a nested IEnumerator its end.
        /// </summary>
        private static void Advance(Coroutine coroutine)
        {
            coroutine._frame = _frame;
            try
            {
                coroutine._done = !coroutine._routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                coroutine._done = true;
            }
            object current = coroutine._done ? null : coroutine._routine.Current;
            IEnumerator nested = current as IEnumerator;
            coroutine._resumeAt = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current)._seconds : 0f;
            coroutine._waitFor = nested != null ? StartCoroutine(coroutine._owner, nested) : current as Coroutine;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (!coroutine._done && !coroutine._owner._destroyed && coroutine._frame != _frame
                    && Time.time + Epsilon >= coroutine._resumeAt && (coroutine._waitFor == null || coroutine._waitFor._done))
                {
                    Advance(coroutine);
                }
            }
            _coroutines.RemoveAll(co => co._done || co._owner._destroyed);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            _invokes.Add(new Invocation { Owner = owner, Method = method, At = Time.time + time, Rate = rate });
        }

        private static void RunInvokes()
        {
            foreach (Invocation invocation in _invokes.ToArray())
            {
                if (invocation.Owner._destroyed || Time.time + Epsilon < invocation.At)
                {
                    continue;
                }
                invocation.At = invocation.Rate < 0f ? float.MaxValue : invocation.At + invocation.Rate;
                if (!Call(invocation.Owner, invocation.Method, null, false))
                {
                    Debug.LogError("Trying to Invoke method: " + invocation.Owner.GetType().Name + "." + invocation.Method + " couldn't be called.");
                }
            }
            _invokes.RemoveAll(i => i.Owner._destroyed || i.At == float.MaxValue);
        }
    }
}
