// Stand-in for the Unity engine (UnityEngine): renderers, textures, the camera, physics rays,
// animation, sound and the immediate-mode GUI. Nothing is drawn; what would be drawn is recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Material
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        /// <summary>
        /// The property name is ignored and the main colour is always set; in Unity only the named
        /// shader property changes, such as "_Color" for the main colour.
        /// </summary>
        public void SetColor(string property, Color value) { color = value; }
        internal Material Copy() => (Material)MemberwiseClone();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material own = new Material();
        public Material material { get => own; set => own = value; }
        public Material[] materials => new[] { own };
        /// <summary>
        /// A box at the transform's position sized by its local scale alone, with no mesh or parent
        /// scale; Unity's bounds come from the rendered mesh in world space.
        /// </summary>
        public Bounds bounds => Box.Of(transform);

        internal override Component CloneFor(GameObject owner)
        {
            var r = (Renderer)base.CloneFor(owner);
            r.own = own.Copy();
            return r;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Bounds bounds => Box.Of(transform);
        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float t = Box.Enter(bounds, ray);
            if (t < 0 || t > maxDistance) return false;
            hit = new RaycastHit { transform = transform, collider = this, point = ray.origin + ray.direction * t, distance = t };
            return true;
        }
    }

    public class BoxCollider : Collider { }

    static class Box
    {
        internal static Bounds Of(Transform t)
        {
            Vector3 s = t.localScale;
            return new Bounds(t.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
        }

        /// <summary>Distance along the ray to where it enters the box; -1 if it misses or starts inside.</summary>
        internal static float Enter(Bounds b, Ray r)
        {
            double near = double.NegativeInfinity, far = double.PositiveInfinity;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1;
                    continue;
                }
                double t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (near > far || near < 0) return -1;
            return (float)near;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, Mathf.Infinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            bool found = false;
            foreach (GameObject g in World.Objects())
            {
                if (!g.activeInHierarchy) continue;
                Collider c = g.GetComponent<Collider>();
                if (c == null || !c.enabled) continue;
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
            }
            return found;
        }
    }

    /// <summary>An orthographic camera: screen x and y map to its right and up axes, screen z to its forward axis.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in World.Objects())
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }

        Vector3 Right => transform.rotation * Vector3.right;
        Vector3 Up => transform.rotation * Vector3.up;
        Vector3 Forward => transform.rotation * Vector3.forward;
        float Unit => orthographicSize / (Screen.height / 2f);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, Right) / Unit, Screen.height / 2f + Vector3.Dot(d, Up) / Unit, Vector3.Dot(d, Forward));
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            transform.position + Right * ((s.x - Screen.width / 2f) * Unit) + Up * ((s.y - Screen.height / 2f) * Unit) + Forward * s.z;

        /// <summary>
        /// The ray starts on the camera's own plane (screen z 0); Unity's orthographic rays start
        /// at the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), Forward);
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        readonly TextureFormat format;
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        Color[] Pixels
        {
            get
            {
                if (pixels == null) { pixels = new Color[width * height]; Array.Fill(pixels, Color.white); }
                return pixels;
            }
        }

        void Check(int x, int y, int w, int h)
        {
            if (x < 0 || y < 0 || w < 0 || h < 0 || x + w > width || y + h > height)
                throw new UnityException("Texture rectangle is out of bounds (" + x + ", " + y + ", " + w + ", " + h + ")");
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Check(x, y, blockWidth, blockHeight);
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = Pixels[(y + j) * width + x + i];
            return block;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            Check(x, y, blockWidth, blockHeight);
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) Pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
        }

        /// <summary>
        /// Coordinates out of range throw here, whereas Unity clamps or repeats them by the
        /// texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => Pixels[y * width + x];

        /// <summary>
        /// Does nothing, as there is no GPU copy; Unity uploads the changed pixels here.
        /// </summary>
        public void Apply() { }

        /// <summary>Nothing is rendered here, so the screen reads back black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    if (destX + i < width && destY + j < height) Pixels[(destY + j) * width + destX + i] = Color.black;
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int channels = alpha ? 4 : 3;
            var raw = new MemoryStream();
            for (int row = height - 1; row >= 0; row--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = Pixels[row * width + x];
                    raw.WriteByte(Byte(c.r)); raw.WriteByte(Byte(c.g)); raw.WriteByte(Byte(c.b));
                    if (channels == 4) raw.WriteByte(Byte(c.a));
                }
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = (byte)(alpha ? 6 : 2);
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte Byte(float f) => (byte)Math.Round(Mathf.Clamp01(f) * 255);

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Font : Object { }
    public class AudioClip : Object { }
    public class GUIStyle { }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
    }

    public class AnimationState
    {
        public float speed = 1f;
        public float length;
    }

    /// <summary>There are no clips here: what is asked to play is recorded, and every clip is 0 s long.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing { get; private set; }
        public bool isPlaying => playing != null;
        public bool Play() { playing = "default"; return true; }
        /// <summary>
        /// Any name starts playing and true comes back; Unity returns false for a clip the
        /// component lacks.
        /// </summary>
        public bool Play(string clip) { playing = clip; return true; }
        public void Stop() { playing = null; }
        /// <summary>
        /// An unknown name makes a new state of length 0 rather than giving null as Unity does.
        /// </summary>
        public AnimationState this[string clip]
        {
            get
            {
                if (!states.TryGetValue(clip, out AnimationState s)) states[clip] = s = new AnimationState();
                return s;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        /// <summary>
        /// Stays true once set, as nothing ever finishes; in Unity it turns false when the clip
        /// ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        internal int plays;
        internal AudioClip lastShot;
        public void Play() { isPlaying = true; plays++; }
        public void PlayOneShot(AudioClip shot) { isPlaying = true; plays++; lastShot = shot; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class GUI
    {
        internal struct Draw { public string texture; public Rect rect; }
        internal static readonly List<Draw> draws = new List<Draw>();
        static readonly Stack<Rect> groups = new Stack<Rect>();

        internal static void BeginFrame() { draws.Clear(); groups.Clear(); }

        public static void BeginGroup(Rect position)
        {
            if (groups.Count > 0)
            {
                Rect outer = groups.Peek();
                position = Clip(new Rect(outer.x + position.x, outer.y + position.y, position.width, position.height), outer);
            }
            groups.Push(position);
        }

        public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }

        public static void DrawTexture(Rect position, Texture image)
        {
            if (groups.Count > 0)
            {
                Rect g = groups.Peek();
                position = Clip(new Rect(g.x + position.x, g.y + position.y, position.width, position.height), g);
            }
            if (position.width > 0 && position.height > 0) draws.Add(new Draw { texture = image ? image.name : "null", rect = position });
        }

        static Rect Clip(Rect r, Rect area)
        {
            float x0 = Math.Max(r.x, area.x), y0 = Math.Max(r.y, area.y);
            float x1 = Math.Min(r.xMax, area.xMax), y1 = Math.Min(r.yMax, area.yMax);
            return new Rect(x0, y0, Math.Max(0, x1 - x0), Math.Max(0, y1 - y0));
        }
    }
}
