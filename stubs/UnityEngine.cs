// Plain stand-in for the Unity engine: scene objects, the components the scripts call, the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Equality here is exact per component, whereas Unity's == on Vector3 counts vectors within a
/// small tolerance as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 one => new(1, 1, 1);
    public static Vector3 up => new(0, 1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color black => new(0, 0, 0, 1);
    public static Color white => new(1, 1, 1, 1);
    public override string ToString() => $"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
}

public static class Mathf
{
    public static float Clamp(float f, float min, float max) => Math.Clamp(f, min, max);
    public static float Abs(float f) => Math.Abs(f);
    public static float Floor(float f) => MathF.Floor(f);
}

public static class Random
{
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time { public static float time, deltaTime; }

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> buttonsDown = new();
    public static float GetAxis(string name) => axes.GetValueOrDefault(name);
    public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
}

public class Object
{
    public string name;
    public static void Destroy(GameObject obj) => GameObject.dying.Add(obj);
    public static T FindObjectOfType<T>() => GameObject.Live<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal static List<GameObject> all = new(), dying = new();
    internal List<Component> components = new();
    internal bool destroyed;
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform { get; }
    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
    internal bool live => !destroyed && activeSelf && (transform.parent?.gameObject.live ?? true);
    internal static List<T> Live<T>() => all.Where(g => g.live).SelectMany(g => g.components).OfType<T>().ToList();
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    internal void End() { destroyed = true; transform.children.ForEach(c => c.gameObject.End()); }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    /// <summary>
    /// This only compares strings, whereas Unity throws for a tag that is not defined.
    /// </summary>
    public bool CompareTag(string tag) => gameObject.tag == tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    /// <summary>
    /// Inactive children are searched too, unlike Unity's default, which skips components on
    /// inactive objects.
    /// </summary>
    public T GetComponentInChildren<T>() where T : class =>
        GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
    internal List<Transform> children = new();
    public Transform parent { get; private set; }
    public Vector3 localPosition, localEulerAngles;
    /// <summary>
    /// Parent rotation and scale are ignored: world position only adds the parents' offsets, and
    /// eulerAngles equals localEulerAngles, whereas Unity composes the parent's full transform.
    /// </summary>
    public Vector3 position { get => (parent?.position ?? Vector3.zero) + localPosition; set => localPosition = value - (parent?.position ?? Vector3.zero); }
    public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
    public void SetParent(Transform newParent)
    {
        Vector3 world = position;
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
        position = world;
    }
}

public class WaitUntil(Func<bool> predicate) { internal virtual bool Done() => predicate(); }

public class WaitForSeconds(float seconds) : WaitUntil(null)
{
    float end = Time.time + seconds;
    internal override bool Done() => Time.time >= end;
}

public class Coroutine { internal GameObject owner; internal IEnumerator routine; internal object key; internal WaitUntil wait; }

public class MonoBehaviour : Component
{
    internal bool started;
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(gameObject, routine, null);
    public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);
}

public static class Engine
{
    internal static List<Coroutine> routines = new();
    static HashSet<(Collider, Collider)> touching = new();

    /// <summary>
    /// Awake runs in the first frame an object is live rather than when it is created, as in Unity,
    /// and FixedUpdate runs once per frame instead of on a fixed timestep.
    /// </summary>
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        List<MonoBehaviour> fresh = GameObject.Live<MonoBehaviour>().Where(b => !b.started).ToList();
        fresh.ForEach(b => Call(b, "Awake"));
        fresh.ForEach(b => { b.started = true; Call(b, "Start"); });
        GameObject.Live<MonoBehaviour>().ForEach(b => Call(b, "FixedUpdate"));
        // Only velocity is applied, with no gravity, mass or collision response, unlike a Unity
        // Rigidbody.
        GameObject.Live<Rigidbody>().ForEach(body => body.transform.position += body.velocity * deltaTime);
        GameObject.Live<AI.NavMeshAgent>().ForEach(agent => agent.Move(deltaTime));
        Triggers();
        GameObject.Live<MonoBehaviour>().ForEach(b => Call(b, "Update"));
        routines.RemoveAll(c => c.owner.destroyed);
        foreach (Coroutine c in routines.ToList())
            if (routines.Contains(c) && (c.wait?.Done() ?? true)) Step(c);
        Input.buttonsDown.Clear();
        GameObject.dying.ForEach(g => g.End());
        GameObject.dying.Clear();
        GameObject.all.RemoveAll(g => g.destroyed);
    }

    internal static Coroutine Run(GameObject owner, IEnumerator routine, object key)
    {
        if (key != null) routines.RemoveAll(c => key.Equals(c.key));
        Coroutine started = new Coroutine { owner = owner, routine = routine, key = key };
        routines.Add(started);
        Step(started);
        return started;
    }

    static void Step(Coroutine c)
    {
        if (c.routine.MoveNext()) c.wait = c.routine.Current as WaitUntil;
        else routines.Remove(c);
    }

    static void Triggers()
    {
        List<Collider> all = GameObject.Live<Collider>();
        // Any two live colliders that overlap as spheres raise trigger events, with no trigger
        // flag or Rigidbody needed as in Unity.
        HashSet<(Collider, Collider)> now = all.SelectMany(a => all.Where(b => a != b
            && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius).Select(b => (a, b))).ToHashSet();
        foreach ((Collider a, Collider b) in now.Except(touching)) Send(a, "OnTriggerEnter", b);
        foreach ((Collider a, Collider b) in touching.Except(now)) Send(a, "OnTriggerExit", b);
        touching = now;
    }

    static void Send(Collider to, string message, Collider other) =>
        to.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, message, other));

    static void Call(MonoBehaviour b, string method, params object[] args)
    {
        if (b.gameObject.live)
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
    }
}

public class Collider : Component { public float radius = 0.5f; }
public class Rigidbody : Component { public Vector3 velocity; }
public class AudioClip : Object { }
public class Sprite : Object { }
public class SpriteRenderer : Component { public Color color = Color.white; public int sortingOrder; }
public class CanvasGroup : Component { public float alpha = 1; }

public class Animator : Component
{
    Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class AudioSource : Component
{
    public AudioClip clip, playing;
    public float volume = 1;
    public void Play() => playing = clip;
}
