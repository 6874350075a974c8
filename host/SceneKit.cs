using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The wiring helper every scene uses, doing what a scene file did: make the objects, put the
/// scripts on them and fill their public fields. A field left empty gets the scene's object of
/// its name (made on first use); objects are spread on a grid across the camera's view.
/// </summary>
public class SceneKit
{
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    readonly List<GameObject> made = new List<GameObject>();
    readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    readonly Dictionary<string, string> alias = new Dictionary<string, string>();
    readonly Dictionary<(Type, string), string> own = new Dictionary<(Type, string), string>();
    readonly Dictionary<string, int> sizes = new Dictionary<string, int>();
    readonly Dictionary<GameObject, Vector3> placed = new Dictionary<GameObject, Vector3>();
    readonly HashSet<GameObject> prefabs = new HashSet<GameObject>();
    readonly List<string> hidden = new List<string>();
    readonly List<Rect> free = new List<Rect>();
    public readonly Camera Cam;
    public readonly GameObject CameraObject;
    readonly bool topDown;

    /// <summary>A scene with its one orthographic camera, top-down (looking along -y) or front (along +z).</summary>
    public SceneKit(bool topDown, float size = 18f, Vector3? at = null)
    {
        this.topDown = topDown;
        CameraObject = new GameObject("Camera") { tag = "MainCamera" };
        CameraObject.transform.position = at ?? (topDown ? new Vector3(0, 100, 0) : new Vector3(0, 0, -10));
        CameraObject.transform.rotation = topDown ? Quaternion.Euler(90, 0, 0) : Quaternion.identity;
        Cam = CameraObject.AddComponent<Camera>();
        Cam.orthographicSize = size;
        objects["Camera"] = CameraObject;
    }

    /// <summary>Fields named <paramref name="field"/> meet on the object <paramref name="obj"/>.</summary>
    public SceneKit Alias(string field, string obj) { alias[field] = obj; return this; }

    /// <summary>This script's field is its own object, not the one of the same name elsewhere.</summary>
    public SceneKit Own<T>(string field, string obj) { own[(typeof(T), field)] = obj; return this; }

    public SceneKit Size(string field, int n) { sizes[field] = n; return this; }

    public GameObject Get(string name)
    {
        if (alias.TryGetValue(name, out string to)) name = to;
        if (objects.TryGetValue(name, out GameObject g)) return g;
        g = new GameObject(name);
        g.AddComponent<Renderer>();
        g.AddComponent<BoxCollider>();
        g.AddComponent<Animation>();
        objects[name] = g;
        made.Add(g);
        return g;
    }

    public T Add<T>(string obj) where T : MonoBehaviour, new()
    {
        T s = (obj == null ? CameraObject : Get(obj)).AddComponent<T>();
        scripts.Add(s);
        return s;
    }

    public T Comp<T>(string obj) where T : Component, new() => Get(obj).GetComponent<T>() ?? Get(obj).AddComponent<T>();

    /// <summary>Makes the named objects children of the holder, in this order.</summary>
    public GameObject Hold(string holder, params string[] kids)
    {
        GameObject h = Get(holder);
        foreach (string k in kids) Get(k).transform.parent = h.transform;
        return h;
    }

    public GameObject[] Kids(string holder, params string[] kids)
    {
        Hold(holder, kids);
        return Array.ConvertAll(kids, Get);
    }

    public TextMesh[] Texts(params string[] names) => Array.ConvertAll(names, n => Comp<TextMesh>(n));

    /// <summary>Puts an object at a set world position instead of a grid cell.</summary>
    public GameObject Place(string name, Vector3 at, Vector3? scale = null)
    {
        GameObject g = Get(name);
        placed[g] = at;
        if (scale.HasValue) g.transform.localScale = scale.Value;
        return g;
    }

    /// <summary>Keeps this part of the view out of the grid (in world x and z, or x and y for a front camera).</summary>
    public SceneKit Free(float x0, float y0, float x1, float y1) { free.Add(new Rect(x0, y0, x1 - x0, y1 - y0)); return this; }

    public GameObject Prefab(string name, string tag = null)
    {
        GameObject g = Get(name);
        if (tag != null) g.tag = tag;
        prefabs.Add(g);
        return g;
    }

    public SceneKit Hide(params string[] names) { hidden.AddRange(names); return this; }

    /// <summary>Fills the empty public fields, lays the objects out and hides what starts hidden.</summary>
    public void Finish()
    {
        for (int i = 0; i < scripts.Count; i++) Wire(scripts[i]);
        foreach (GameObject p in prefabs) EngineHost.MakePrefab(p);
        Layout();
        foreach (string h in hidden) Get(h).SetActive(false);
    }

    void Wire(MonoBehaviour script)
    {
        Type type = script.GetType();
        foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
            object value = f.GetValue(script);
            if (value is Array a ? a.Length > 0 : value != null) continue;
            string key = own.TryGetValue((type, f.Name), out string o) ? o : alias.TryGetValue(f.Name, out string al) ? al : f.Name;
            Type t = f.FieldType;
            if (t == typeof(GameObject)) f.SetValue(script, Get(key));
            else if (t == typeof(GameObject[])) f.SetValue(script, Holder(key, sizes.TryGetValue(f.Name, out int n) ? n : 1));
            else if (t == typeof(Camera)) f.SetValue(script, Cam);
            else if (t == typeof(TextMesh)) f.SetValue(script, Comp<TextMesh>(key));
            else if (t == typeof(AudioSource)) f.SetValue(script, Comp<AudioSource>(key));
            else if (t == typeof(Texture) || t == typeof(Texture2D)) f.SetValue(script, new Texture2D(4, 4) { name = key });
            else if (t == typeof(Font)) f.SetValue(script, new Font { name = key });
            else if (t == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = key });
        }
    }

    GameObject[] Holder(string name, int n)
    {
        GameObject h = Get(name);
        if (h.transform.childCount == 0)
            for (int i = 0; i < n; i++) Get(name + i).transform.parent = h.transform;
        var kids = new GameObject[h.transform.childCount];
        for (int i = 0; i < kids.Length; i++) kids[i] = h.transform.GetChild(i).gameObject;
        return kids;
    }

    bool InPrefab(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent) if (prefabs.Contains(t.gameObject)) return true;
        return false;
    }

    void Layout()
    {
        float u = Cam.orthographicSize / 9f;
        Vector3 c = CameraObject.transform.position;
        var cells = new Queue<Vector3>();
        for (int row = 0; row < 16; row++)
            for (int col = 0; col < 26; col++)
            {
                float a = (col - 12.5f) * u, b = (7.5f - row) * u;
                Vector3 p = topDown ? new Vector3(c.x + a, 0, c.z + b) : new Vector3(c.x + a, c.y + b, 0);
                float fy = topDown ? p.z : p.y;
                if (!free.Exists(r => p.x >= r.x && p.x <= r.xMax && fy >= r.y && fy <= r.yMax)) cells.Enqueue(p);
            }
        var spot = new Dictionary<GameObject, Vector3>(placed);
        foreach (GameObject g in made)
            if (!placed.ContainsKey(g) && !InPrefab(g) && cells.Count > 0) spot[g] = cells.Dequeue();
        foreach (GameObject g in made)
            if (g.transform.parent == null) Put(g, spot);
    }

    void Put(GameObject g, Dictionary<GameObject, Vector3> spot)
    {
        if (spot.TryGetValue(g, out Vector3 p)) g.transform.position = p;
        foreach (Transform k in g.transform.children.ToArray()) Put(k.gameObject, spot);
    }
}
