// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager and AsyncOperation: scenes are builders
// the host registers by name (Engine.RegisterScene), written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string _scene;
        internal SceneManagement.LoadSceneMode _mode;

        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        private static readonly List<AsyncOperation> _pending = new List<AsyncOperation>();

        /// <summary>
        /// Destroys every scene object but the DontDestroyOnLoad ones, then builds the scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Action build = Find(sceneName);
            if (build != null)
            {
                Unload();
                Engine.Build(build);
            }
        }

        /// <summary>
        /// The scene is built on the next frame; then isDone is true. Null for an unknown scene.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (Find(sceneName) == null)
            {
                return null;
            }
            var operation = new AsyncOperation { _scene = sceneName, _mode = mode };
            _pending.Add(operation);
            return operation;
        }

        internal static void BuildPending(bool drop)
        {
            AsyncOperation[] pending = _pending.ToArray();
            _pending.Clear();
            foreach (AsyncOperation operation in drop ? new AsyncOperation[0] : pending)
            {
                if (operation._mode == LoadSceneMode.Single)
                {
                    Unload();
                }
                Engine.Build(Engine._scenes[operation._scene]);
                operation.isDone = true;
            }
        }

        private static Action Find(string sceneName)
        {
            Action build;
            if (!Engine._scenes.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            }
            return build;
        }

        /// <summary>
        /// The scene's objects go together: each OnDestroy still finds the others, as the game's
        /// OnDestroy handlers expect of a scene that unloads.
        /// </summary>
        private static void Unload()
        {
            Engine.DestroyNow(Engine.Objects().FindAll(go => go.transform.parent == null && !go._persistent).ToArray());
        }
    }
}
