// Stand-in for iTween, a tween library that can't be had here. Each tween moves its value in a
// straight line from the current one to the target over "time" seconds after "delay", frame by
// frame; loopType "pingPong" goes to the target and back, again and again. A new tween of the
// same kind on an object replaces the one running.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Hashtable args;
    float elapsed;
    bool begun, pingPong;
    Vector3 from, to;
    AudioSource source;

    public static Hashtable Hash(params object[] pairs)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Begin(target, "move", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Begin(target, "scale", args);
    public static void FadeTo(GameObject target, Hashtable args) => Begin(target, "fade", args);
    public static void AudioTo(GameObject target, Hashtable args) => Begin(target, "audio", args);

    static void Begin(GameObject target, string kind, Hashtable args)
    {
        if (!target) return;
        foreach (Component c in target.components.ToArray())
            if (c is iTween running && running.kind == kind) Destroy(running);
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        t.pingPong = string.Equals(args["loopType"] as string, "pingPong", StringComparison.OrdinalIgnoreCase);
    }

    static float Number(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    Vector3 Current
    {
        get
        {
            switch (kind)
            {
                case "move": return transform.position;
                case "scale": return transform.localScale;
                // Only this object's own Renderer is faded; iTween's FadeTo also fades children by
                // default.
                case "fade": return new Vector3(GetComponent<Renderer>().material.color.a, 0, 0);
                default: return new Vector3(source.volume, 0, 0);
            }
        }
        set
        {
            switch (kind)
            {
                case "move": transform.position = value; break;
                case "scale": transform.localScale = value; break;
                case "fade": Material m = GetComponent<Renderer>().material; Color c = m.color; c.a = value.x; m.color = c; break;
                default: source.volume = value.x; break;
            }
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Number(args, "delay", 0);
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            if (kind == "audio") source = args["audiosource"] as AudioSource ?? GetComponent<AudioSource>();
            if ((kind == "audio" && source == null) || (kind == "fade" && GetComponent<Renderer>() == null)) { Destroy(this); return; }
            from = Current;
            switch (kind)
            {
                case "move": to = args.ContainsKey("position") ? (Vector3)args["position"] : from; break;
                case "scale": to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z)); break;
                case "fade": to = new Vector3(Number(args, "alpha", from.x), 0, 0); break;
                default: to = new Vector3(Number(args, "volume", from.x), 0, 0); break;
            }
        }
        float time = Number(args, "time", 1);
        float t = time <= 0 ? 1 : (elapsed - delay) / time;
        if (pingPong)
        {
            float leg = t % 2f;
            Current = Vector3.Lerp(from, to, leg <= 1 ? leg : 2 - leg);
            return;
        }
        Current = Vector3.Lerp(from, to, Math.Min(1f, t));
        if (t >= 1f) Destroy(this);
    }
}
