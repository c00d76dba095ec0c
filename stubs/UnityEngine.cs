// Stand-in for the Unity engine: only what AdsControl calls, plus Loop, this stand-in's own player
// loop for the example. Draws print one line each, in screen pixels; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static List<Object> live = new();
    public Object() => live.Add(this);
    public static Object[] FindObjectsOfType(Type type) => live.Where(type.IsInstanceOfType).ToArray();
    /// <summary>
    /// Removes the object and its components at once, where Unity destroys only after the current
    /// Update loop.
    /// </summary>
    public static void Destroy(Object o)
    {
        live.Remove(o);
        (o as GameObject)?.comps.ForEach(c => live.Remove(c));
    }
    // One scene that never unloads.
    public static void DontDestroyOnLoad(Object o) { }
}

public class GameObject : Object
{
    internal List<MonoBehaviour> comps = new();
    public T AddComponent<T>() where T : MonoBehaviour
    {
        var c = (T)Activator.CreateInstance(typeof(T), true);
        c.gameObject = this;
        comps.Add(c);
        c.Call("Awake");
        return c;
    }
}

public class MonoBehaviour : Object
{
    public GameObject gameObject;
    bool started;
    List<(IEnumerator it, decimal due)> routines = new();
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((routine, Loop.time + (decimal)((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }
    /// <summary>
    /// Finds only non-public instance methods, so a public Start, FixedUpdate or OnGUI is never
    /// called here, unlike Unity, which calls them whatever their access.
    /// </summary>
    internal void Call(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    internal void Frame()
    {
        if (!started) { started = true; Call("Start"); }
        // FixedUpdate and OnGUI run exactly once each frame here, while Unity runs FixedUpdate on
        // its own fixed step, zero or more times a frame, and OnGUI once per GUI event.
        Call("FixedUpdate");
        foreach (var r in routines.ToList())
            if (r.due <= Loop.time) { routines.Remove(r); StartCoroutine(r.it); }
        Call("OnGUI");
    }
}

// Not Unity's API: the stand-in's player loop. Frame runs one frame after that much game time.
public static class Loop
{
    internal static decimal time;
    public static void Frame(float seconds, Vector3? click)
    {
        time += (decimal)seconds;
        GUI.click = click;
        foreach (MonoBehaviour b in Object.FindObjectsOfType(typeof(MonoBehaviour))) b.Frame();
    }
}

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

public static class PlayerPrefs
{
    static Dictionary<string, int> prefs = new();
    public static bool HasKey(string key) => prefs.ContainsKey(key);
    public static int GetInt(string key) => prefs.GetValueOrDefault(key);
    public static void SetInt(string key, int value)
    {
        prefs[key] = value;
        Console.WriteLine($"pref {key} = {value}");
    }
}

public static class Random
{
    static System.Random r = new();
    public static int Range(int min, int max) => r.Next(min, max);
}

public static class Screen { public static int width, height; }
public struct Vector3 { public float x, y, z; public static Vector3 zero => default; }
public struct Quaternion { public static Quaternion identity => default; }
public class GUIStyle { public string name; }
public class Texture2D { }

public struct Rect(float x, float y, float width, float height) { public float x = x, y = y, width = width, height = height; }

// Rotation is always identity here: only translation and scale are kept.
public struct Matrix4x4
{
    Vector3 t, s;
    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new() { t = pos, s = s };
    internal Rect Map(Rect r) => new(r.x * s.x + t.x, r.y * s.y + t.y, r.width * s.x, r.height * s.y);
}

public static class GUI
{
    public static Matrix4x4 matrix = Matrix4x4.TRS(default, default, new Vector3 { x = 1, y = 1, z = 1 });
    public static int depth;
    internal static Vector3? click;
    static Rect Draw(string what, Rect r)
    {
        r = matrix.Map(r);
        Console.WriteLine($"{what} at {r.x},{r.y} {r.width}x{r.height}");
        return r;
    }
    public static bool Button(Rect r, string text, GUIStyle style)
    {
        r = Draw("button " + style.name, r);
        if (click is not Vector3 c || c.x < r.x || c.y < r.y || c.x >= r.x + r.width || c.y >= r.y + r.height)
            return false;
        click = null;
        Console.WriteLine("clicked");
        return true;
    }
    public static void DrawTexture(Rect r, Texture2D image) => Draw("texture", r);
    public static void Label(Rect r, string text, GUIStyle style) => Draw("label " + text, r);
}

public static class Application
{
    public static void OpenURL(string url) => Console.WriteLine("open " + url);
}
