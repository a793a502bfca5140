// Stand-in for Unity's UnityEngine.Resources: assets the host registers by path (Engine.RegisterAsset),
// written from the game's callers.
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
    }
}
