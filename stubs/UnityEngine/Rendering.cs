// Plain stand-in for Unity's rendering side: Renderer, MeshRenderer, TrailRenderer, Material,
// Shader, Sprite, Texture, Camera, Screen, GL and ParticleSystem. Nothing is drawn; each keeps the
// state the scripts give it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        // The same name always gives the same id.
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }

        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        // The renderer that made this material its own copy (see Renderer.material).
        internal Renderer owner;

        public Color color = Color.white;

        public Material(Shader shader)
        {
            name = shader != null ? shader.name : "";
        }

        internal Material(Material source)
        {
            color = source.color;
            name = source.name;
            foreach (var pair in source.floats) floats[pair.Key] = pair.Value;
        }

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
    }

    public class Texture : Object
    {
    }

    public sealed class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return slots.Length > 0 ? slots[0] : null; }
            set { SetFirst(value); }
        }

        // As in Unity, reading material gives this renderer its own copy of a shared material the
        // first time, so changing it leaves other renderers alone.
        public Material material
        {
            get
            {
                if (slots.Length == 0) return null;
                return slots[0] = OwnCopy(slots[0]);
            }
            set { SetFirst(value); }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < slots.Length; i++) slots[i] = OwnCopy(slots[i]);
                return (Material[])slots.Clone();
            }
            set { slots = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        Material OwnCopy(Material m)
        {
            if (m == null || m.owner == this) return m;
            return new Material(m) { name = m.name + " (Instance)", owner = this };
        }

        void SetFirst(Material m)
        {
            if (slots.Length == 0) slots = new Material[1];
            slots[0] = m;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        // The viewport on screen, 0..1.
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        // There is no projection here: the ray starts at the camera and looks straight ahead.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }

    public static class Screen
    {
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }

    public static class GL
    {
        // Nothing is drawn, so there is nothing to clear.
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }
    }

    public class ParticleSystem : Component
    {
        float durationValue = 5f;

        public float startLifetime = 5f;

        public MainModule main => new MainModule(this);

        // A view on the system's own settings, as in Unity.
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration
            {
                get { return system.durationValue; }
                set { system.durationValue = value; }
            }
        }
    }
}
