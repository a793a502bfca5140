// Stand-in for the TypeSafe runtime: the types its generated SRScenes, SRSortingLayers, SRLayers and SRResources use.
using UnityEngine;

namespace TypeSafe
{
    public sealed class Scene
    {
        public readonly string name;
        public readonly int index;

        public Scene(string name, int index)
        {
            this.name = name;
            this.index = index;
        }
    }

    public sealed class SortingLayer
    {
        public readonly string name;
        public readonly int index;

        public SortingLayer(string name, int index)
        {
            this.name = name;
            this.index = index;
        }
    }

    /// <summary>
    /// A physics layer; converts to its index for GameObject.layer.
    /// </summary>
    public struct Layer
    {
        public readonly string name;
        public readonly int index;

        public Layer(string name, int index)
        {
            this.name = name;
            this.index = index;
        }

        public static implicit operator int(Layer layer)
        {
            return layer.index;
        }
    }

    /// <summary>
    /// An asset under a Resources folder, loaded by its path.
    /// </summary>
    public class Resource<T> where T : UnityEngine.Object
    {
        public readonly string name;
        public readonly string path;

        public Resource(string name, string path)
        {
            this.name = name;
            this.path = path;
        }

        public T Load()
        {
            return Resources.Load<T>(path);
        }
    }

    public class PrefabResource : Resource<GameObject>
    {
        public PrefabResource(string name, string path) : base(name, path)
        {
        }
    }
}
