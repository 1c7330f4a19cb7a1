// Stand-in for Unity's physics, audio and rendering components. Physics is small: boxes are
// axis-aligned (position, center, size and scale) and only report contacts and ray hits; nothing
// is pushed or pulled. Audio is a device and rendering a renderer: they keep their settings and
// make no sound and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_IsTrigger, m_Enabled = true;
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }

        internal bool Alive { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

        internal bool Overlaps(Collider other)
        {
            Bounds(out Vector3 a0, out Vector3 a1);
            other.Bounds(out Vector3 b0, out Vector3 b1);
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is axis-aligned and ignores rotation in this stub, unlike Unity, where a
        /// BoxCollider turns with its Transform.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(center, scale);
            Vector3 s = Vector3.Scale(size, scale);
            Vector3 half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            min = c - half;
            max = c + half;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        internal Collision(Collider other) { collider = other; }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        internal static void Step() { Engine.Contacts(Engine.ActiveColliders()); }

        /// <summary>The nearest box within maxDistance on a layer in layerMask; a box that holds the
        /// origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Engine.ActiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Bounds(out Vector3 min, out Vector3 max);
                if (Inside(origin, min, max)) continue;
                float t = Enter(origin, dir, min, max);
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { distance = t, collider = c };
                }
            }
            return best != float.MaxValue;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        static float Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float near = float.MinValue, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true, mute;
        public float volume = 1, pitch = 1, time;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop in this stub, unlike Unity, where it turns false when a
        /// clip that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Nothing happens in this stub, unlike Unity, which makes a temporary object to play the
        /// clip and then removes it.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour { }

    public class Shader : Object
    {
        /// <summary>
        /// This is always true in this stub, unlike Unity, where it depends on the graphics
        /// hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.black; }
        public void SetColor(string property, Color color) { colors[property] = color; }
        public void SetTexture(string property, Texture texture) { values[property] = texture; }
        public void SetFloat(string property, float value) { values[property] = value; }
    }

    public class Texture : Object { }

    public enum TextureFormat { ARGB32 = 5 }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        readonly int width;
        public TextureWrapMode wrapMode { get; set; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) { this.width = width; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && x < width && y * width + x < pixels.Length) pixels[y * width + x] = color; }
        public void Apply() { }
    }

    public class RenderTexture : Texture { }

    public static class Graphics
    {
        /// <summary>
        /// Nothing is copied in this stub, unlike Unity, which renders the source into the
        /// destination.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
    }
}
