// Stand-in for Unity's UnityEngine.Resources: assets the host registers by path (Engine.RegisterAsset),
// and the search of everything loaded, written from the game's callers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        /// <summary>Null when nothing is registered at that path.</summary>
        public static Object Load(string path)
        {
            Object asset;
            Engine._assets.TryGetValue(path, out asset);
            return asset;
        }

        /// <summary>The registered assets and every scene object and component, inactive ones too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var found = new List<Object>(Engine._assets.Values);
            foreach (GameObject go in Engine.Objects())
            {
                found.Add(go);
                found.AddRange(go.GetComponents<Component>());
            }
            return found.OfType<T>().ToArray();
        }
    }
}
