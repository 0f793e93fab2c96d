// Stand-in for the Unity engine (UnityEngine): the built-in components and assets the game's scripts
// use (Rigidbody, Collider, Renderer, Material, AudioSource, AudioClip, GUIText, GUITexture, Texture).
// They hold their values; nothing is drawn, simulated or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class Renderer : Component
    {
        Material shared;

        public Material material
        {
            get { return shared ?? (shared = new Material()); }
            set { shared = value; }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color color)
        {
            colors[name] = color;
        }

        public Color GetColor(string name)
        {
            Color color;
            return colors.TryGetValue(name, out color) ? color : Color.white;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// In this stub, isPlaying stays true once Play is called and nothing plays on Awake,
        /// whereas Unity clears isPlaying when the clip ends and plays on Awake when playOnAwake is
        /// set.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
        public int fontSize;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            name = string.Empty;
        }
    }
}
