// Stand-in for Unity's rendering, asset and sound types (Camera, Renderer, Material, Texture, Mesh,
// Sprite, TextAsset, ParticleSystem, AudioSource, AudioClip): plain data, written from the game's
// callers; a clip that does not loop stops playing after its length.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// A camera: plain data. main is the camera on the first active object tagged "MainCamera".
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic;

        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
                return tagged != null ? tagged.GetComponent<Camera>() : null;
            }
        }
    }

    /// <summary>
    /// Draws nothing; holds its materials. material and materials hand out copies owned by this
    /// renderer, made on first use, as Unity does; sharedMaterial is the asset itself.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        private Material[] _materials = new Material[1];
        private readonly List<Material> _instances = new List<Material>();

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set { SetFirst(value); }
        }

        public Material material
        {
            get
            {
                if (_materials.Length == 0)
                {
                    return null;
                }
                _materials[0] = Own(_materials[0]);
                return _materials[0];
            }
            set { SetFirst(value); }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++)
                {
                    _materials[i] = Own(_materials[i]);
                }
                return (Material[])_materials.Clone();
            }
            set { _materials = (Material[])value.Clone(); }
        }

        private void SetFirst(Material value)
        {
            if (_materials.Length == 0)
            {
                _materials = new Material[1];
            }
            _materials[0] = value;
        }

        private Material Own(Material shared)
        {
            if (shared == null || _instances.Contains(shared))
            {
                return shared;
            }
            Material copy = new Material(shared);
            copy.name = shared.name + " (Instance)";
            _instances.Add(copy);
            return copy;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// A shader by name; only names materials' looks.
    /// </summary>
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    /// <summary>
    /// A material: a texture and named colours ("_Color" is color).
    /// </summary>
    public class Material : Object
    {
        public Texture mainTexture;
        public Shader shader;
        private List<string> _colorNames = new List<string>();
        private List<Color> _colors = new List<Color>();

        private Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        /// <summary>A copy of source: its texture, colours and name.</summary>
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            _colorNames = new List<string>(source._colorNames);
            _colors = new List<Color>(source._colors);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            int index = _colorNames.IndexOf(name);
            if (index < 0)
            {
                _colorNames.Add(name);
                _colors.Add(value);
            }
            else
            {
                _colors[index] = value;
            }
        }

        /// <summary>The colour set under name; white when none was.</summary>
        public Color GetColor(string name)
        {
            int index = _colorNames.IndexOf(name);
            return index < 0 ? Color.white : _colors[index];
        }
    }

    public class Texture : Object
    {
        public int width { get; }
        public int height { get; }

        protected Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height)
        {
        }
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// A text asset; the host makes it from a file's text, named after the asset.
    /// </summary>
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    /// <summary>
    /// A particle system: plain data. main and emission are views that write through to it.
    /// </summary>
    public class ParticleSystem : Component
    {
        private MinMaxCurve _startSpeed = 5f;
        private MinMaxCurve _rateOverTime = 10f;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);

        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public MinMaxCurve startSpeed
            {
                get { return _system._startSpeed; }
                set { _system._startSpeed = value; }
            }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system)
            {
                _system = system;
            }

            public MinMaxCurve rateOverTime
            {
                get { return _system._rateOverTime; }
                set { _system._rateOverTime = value; }
            }
        }
    }

    /// <summary>
    /// Plays no sound and takes no time: isPlaying is true from Play until Stop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool mute;
        public AudioMixerGroup outputAudioMixerGroup;

        private bool _played;
        private float _playedAt;

        /// <summary>
        /// From Play until Stop; a clip that does not loop ends once it has played its length in game
        /// time. With no clip nothing plays.
        /// </summary>
        public bool isPlaying
        {
            get { return _played && clip != null && (loop || Time.time - _playedAt < clip.length); }
        }

        public void Play()
        {
            _played = true;
            _playedAt = Time.time;
        }

        public void Stop()
        {
            _played = false;
        }

        /// <summary>Plays clip over whatever plays; no sound here, so nothing changes.</summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; a blank placeholder clip is given one by the host.</summary>
        public float length { get; set; }
    }
}
