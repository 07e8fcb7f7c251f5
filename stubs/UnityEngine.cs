// Stand-in for the Unity engine (UnityEngine 4.x), which cannot run here: only the members that the
// scripts and the start call. It keeps one scene in memory, runs the player loop a frame at a time
// (Engine.Frame) and prints what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

/// <summary>Not Unity's API: the scene and the player loop.</summary>
public static class Engine {
    internal static List<GameObject> scene = new List<GameObject>();

    internal static void Print(string line) => Console.WriteLine(Time.time.ToString("0.00") + " " + line);

    public static void Frame() {
        Time.time += Time.deltaTime * Time.timeScale;
        var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        var fresh = live.Where(b => !b.started).ToList();
        // Awake runs here, in the first frame the behaviour is live and just before Start; Unity
        // calls Awake when the object is created or loaded instead.
        foreach (MonoBehaviour b in fresh) Call(b, "Awake");
        foreach (MonoBehaviour b in fresh) { b.started = true; Call(b, "Start"); }
        foreach (MonoBehaviour b in live.Where(b => b.gameObject.activeInHierarchy)) {
            Call(b, "Update");
            b.Resume();
        }
        if (Application.next >= 0) {
            scene.Clear();
            Application.loadedLevel = Application.next;
            Application.next = -1;
            Print("level " + Application.loadedLevel + " loaded");
            Application.levels[Application.loadedLevel]();
        }
    }

    internal static void Call(Component c, string method, object arg = null) {
        MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
    }
}

public class Object {
    public string name;

    /// <summary>
    /// Only null gives false here; in Unity, an object that has been destroyed also tests false.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;

    /// <summary>
    /// This makes an empty object named with (Clone) and copies neither components nor position,
    /// unlike Unity's Instantiate, which copies the whole original.
    /// </summary>
    public static Object Instantiate(Object original) {
        GameObject copy = new GameObject(original.name + "(Clone)");
        Engine.Print("made " + copy.name);
        return copy;
    }
}

public class GameObject: Object {
    internal List<Component> components = new List<Component>();
    bool active = true;
    public Transform transform;

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) {
        if (value != active) Engine.Print((value ? "shown " : "hidden ") + name);
        active = value;
    }

    public T AddComponent<T>() where T: Component, new() {
        T c = new T { gameObject = this, name = name };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() where T: Component { return components.OfType<T>().FirstOrDefault(); }

    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    public void SendMessage(string methodName, object value = null) {
        Engine.Print("message " + methodName + (value == null ? "" : "(" + value + ")") + " to " + name);
        // A method that no behaviour has is skipped silently; Unity's SendMessage by default
        // requires a receiver and logs an error when none is found.
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
    }
}

public class Component: Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public GUITexture guiTexture => GetComponent<GUITexture>();
    public Camera camera => GetComponent<Camera>();

    public T GetComponent<T>() where T: Component { return gameObject.GetComponent<T>(); }
}

public class Transform: Component {
    public Vector3 position;
    public Transform parent;
}

public class MonoBehaviour: Component {
    internal bool started;
    List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();

    public void StartCoroutine(IEnumerator routine) {
        if (routine.MoveNext()) waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    internal void Resume() {
        foreach (var wait in waiting.Where(w => Time.time >= w.at).ToList()) {
            waiting.Remove(wait);
            StartCoroutine(wait.routine);
        }
    }
}

public class GUITexture: Component {
    Texture2D shown;
    public Rect pixelInset;

    public Texture2D texture {
        get => shown;
        set {
            if (value != shown) Engine.Print(name + " icon " + value.name);
            shown = value;
        }
    }

    /// <summary>
    /// Only pixelInset is tested, ignoring the transform position that Unity adds to place the
    /// texture on screen.
    /// </summary>
    public bool HitTest(Vector2 p) {
        Rect r = pixelInset;
        return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
    }
}

public class Camera: Component {
    float view = 60;

    public float fieldOfView {
        get => view;
        set { view = value; Engine.Print(name + " view " + value); }
    }
}

public class Texture2D: Object {}

public class AudioClip: Object {}

public static class AudioSource {
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Print("sound " + clip.name + " at " + position);
}

public static class AudioListener {
    static float level = 1;

    public static float volume {
        get => level;
        set { level = value; Engine.Print("volume " + value); }
    }
}

/// <summary>Kept in a plain text file, a line "key=value" each.</summary>
public static class PlayerPrefs {
    public static string path = "playerprefs.txt";

    static Dictionary<string, string> Read() {
        return (File.Exists(path) ? File.ReadAllLines(path) : new string[0]).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
    }

    public static int GetInt(string key) => int.TryParse(GetString(key), out int value) ? value : 0;

    public static string GetString(string key) => Read().GetValueOrDefault(key, "");

    public static void SetInt(string key, int value) {
        var prefs = Read();
        prefs[key] = value.ToString();
        File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
    }
}

public enum TouchPhase { Began, Stationary, Ended }

public struct Touch {
    public TouchPhase phase;
    public Vector2 position;
}

public static class Input {
    public static Touch[] touches = new Touch[0];
    public static int touchCount => touches.Length;
}

public static class Resources {
    // A blank placeholder prefab, outside the scene.
    public static Object Load(string path) {
        GameObject prefab = new GameObject(path);
        Engine.scene.Remove(prefab);
        return prefab;
    }
}

public static class Application {
    public static int loadedLevel;
    public static Action[] levels; // not Unity's: what builds each level, set by the start
    internal static int next = -1;

    // Takes effect at the end of the frame.
    public static void LoadLevel(int index) => next = index;
}

public static class Time {
    public static float time, deltaTime = 1 / 30f, timeScale = 1;
}

public class WaitForSeconds {
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public struct Vector2 { public float x, y; }

public struct Vector3 {
    public float x, y, z;

    public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
}

public struct Rect { public float x, y, width, height; }
}
