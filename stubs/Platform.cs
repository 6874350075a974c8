// Stand-in for the Unity engine (UnityEngine): time, input, the screen, the application, saved
// values and the Resources folder, plus EngineHost, the one class a host uses to run the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Time
    {
        internal const float Step = 1f / 30f;
        static int frames, levelFrame;
        /// <summary>
        /// A fixed 1/30 s per frame, however much real time passes; in Unity deltaTime follows the
        /// measured frame time.
        /// </summary>
        public static float deltaTime => Step;
        public static float time => frames * Step;
        public static float timeSinceLevelLoad => (frames - levelFrame) * Step;
        /// <summary>
        /// Equal to game time, so it moves only as frames are stepped; Unity gives real seconds
        /// since startup here.
        /// </summary>
        public static float realtimeSinceStartup => time;
        internal static void Advance() => frames++;
        internal static void LevelLoaded() => levelFrame = frames;
        internal static void Reset() { frames = 0; levelFrame = 0; }
    }

    public static class Input
    {
        internal static Vector3 pointer;
        internal static bool held, wasHeld, down, up;
        internal static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            wasHeld = held;
            keys.Clear();
            keys.UnionWith(queued);
            queued.Clear();
        }

        public static Vector3 mousePosition => pointer;
        /// <summary>
        /// The mouse button counts as one touch while held, which Unity's touchCount does not do
        /// for a mouse.
        /// </summary>
        public static int touchCount => held ? 1 : 0;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Starts at 1280 by 800 and changes only through the host, not with a real window as in
        /// Unity.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 800;
    }

    public static class Application
    {
        internal static string dataFolder;
        public static bool isEditor => false;
        public static string persistentDataPath => dataFolder ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PizzaMaker");
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static void LoadLevel(string name) { World.pendingLevel = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { level = name };
            World.loads.Add(op);
            return op;
        }

        /// <summary>
        /// Only writes the URL to the output, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => World.Print("OpenURL: " + url);

        /// <summary>
        /// Sets a flag that stops EngineHost.Run, where Unity would end the application.
        /// </summary>
        public static void Quit() { World.quit = true; World.Print("Quit"); }
    }

    /// <summary>Saved whole numbers, kept in a file under persistentDataPath so they outlast a run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
                    }
                return values;
            }
        }

        internal static void Forget() { values = null; }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Writes the file on every call, while Unity keeps values in memory until PlayerPrefs.Save
        /// or quitting.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, Values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    /// <summary>Reads the Resources folder beside the build: a .png is a white texture of its size, a .txt or .xml a text.</summary>
    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => LoadFile(Path.Combine(Root, path), null);

        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            return o != null && type.IsInstanceOfType(o) ? o : null;
        }

        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => LoadFile(Path.ChangeExtension(f, null), Path.GetExtension(f))).Where(o => o != null).ToArray();
        }

        static Object LoadFile(string stem, string only)
        {
            foreach (string ext in new[] { ".png", ".txt", ".xml" })
            {
                if (only != null && ext != only) continue;
                string file = stem + ext;
                if (!File.Exists(file)) continue;
                string name = Path.GetFileNameWithoutExtension(file);
                if (ext != ".png") return new TextAsset { name = name, text = File.ReadAllText(file) };
                byte[] head = new byte[24];
                using (FileStream s = File.OpenRead(file)) s.ReadExactly(head, 0, 24);
                int w = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
                int h = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
                return new Texture2D(w, h) { name = name };
            }
            return null;
        }
    }

    /// <summary>
    /// What a host program needs to run the engine: scene builders, prefabs, loading a scene,
    /// frames and time, the pointer, keys and screen size, the data folder, the GUI draws and Quit.
    /// </summary>
    public static class EngineHost
    {
        public static Action<string> Output { get => World.output; set => World.output = value; }
        public static void Register(string scene, Action builder) => World.builders[scene] = builder;
        public static string Scene => World.loadedLevel;
        public static bool QuitCalled => World.quit;

        /// <summary>Keeps an object and its children out of the scene: not updated, not found, copied by Instantiate.</summary>
        public static void MakePrefab(GameObject g)
        {
            g.isPrefab = true;
            foreach (Transform c in g.transform.children) MakePrefab(c.gameObject);
        }

        public static void Load(string scene) => World.Load(scene);
        public static void Frame() => World.Frame();

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / Time.Step);
            for (int i = 0; i < n && !World.quit; i++) World.Frame();
        }

        public static void Pointer(float x, float y) { Input.pointer = new Vector3(x, y, 0); }
        public static void Button(bool held) { Input.held = held; }
        public static void Key(KeyCode key) { Input.queued.Add(key); }
        public static void ScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void DataFolder(string folder) { Application.dataFolder = folder; PlayerPrefs.Forget(); }
        public static void Seed(int seed) { Random.rng = new System.Random(seed); }

        public static IEnumerable<(string texture, Rect rect)> Draws() => GUI.draws.Select(d => (d.texture, d.rect));
        public static List<GameObject> Objects() => World.Objects();

        /// <summary>Starts afresh: no scene, time at 0, nothing held, Quit not called.</summary>
        public static void Reset()
        {
            World.Clear();
            World.quit = false;
            World.loadedLevel = "";
            Time.Reset();
            Input.held = Input.wasHeld = false;
            Input.queued.Clear();
            GUI.draws.Clear();
            AudioListener.volume = 1f;
        }
    }
}
