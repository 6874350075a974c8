using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays a scene as a player does, through the host's scene builders and commands, with a data
/// folder of its own and the scripts' statics as a fresh start of the game has them.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly List<string> Log = new List<string>();

    /// <summary>The scripts' statics as the game starts with them, taken before any scene runs.</summary>
    static readonly List<(FieldInfo field, object value)> Start = typeof(Kitchen).Assembly.GetTypes().Append(typeof(Adtools_3))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters)
        .Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null))).ToList();
    public readonly string Data;

    public Game(string scene, params (string key, int value)[] saved) : this(scene, 1280, 800, null, saved) { }

    public Game(string scene, int width, int height, string data, params (string key, int value)[] saved)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "pizza-test-" + Guid.NewGuid().ToString("N"));
        EngineHost.Reset();
        foreach (var (field, value) in Start) field.SetValue(null, value is Array a ? a.Clone() : value);
        EngineHost.DataFolder(Data);
        EngineHost.ScreenSize(width, height);
        EngineHost.Seed(7);
        EngineHost.Output = Log.Add;
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Scenes.Register();
        EngineHost.Load(scene);
        EngineHost.Frame();
    }

    /// <summary>A new start of the game on the same saved values, as the next run of the player.</summary>
    public Game Again(string scene) => new Game(scene, 1280, 800, Data);

    public Game Do(params string[] commands)
    {
        foreach (string c in commands) Program.Run(c);
        return this;
    }

    public GameObject Obj(string name) => Program.Find(name);
    public bool Shown(string name) => Obj(name) is GameObject g && g.activeInHierarchy;
    public string Text(string name) => Obj(name).GetComponent<TextMesh>().text;
    public bool Said(string text) => Log.Any(l => l.Contains(text));
    public int Saved(string key) => PlayerPrefs.GetInt(key, 0);
    public string Scene => EngineHost.Scene;
    public List<GameObject> All(string name) => EngineHost.Objects().Where(g => g.name == name && g.activeInHierarchy).ToList();

    /// <summary>The screen point of an object's centre, moved by dx, dy pixels.</summary>
    public string At(string name, float dx = 0, float dy = 0)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(Obj(name).transform.position);
        return (s.x + dx).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + (s.y + dy).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public void Dispose()
    {
        EngineHost.Output = Console.WriteLine;
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
