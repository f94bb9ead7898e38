// Stand-in for the engine: objects, components and the frame loop, just enough to run the game's scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original) => Instantiate(original, Vector3.zero, Quaternion.identity);

    /// <summary>
    /// The rotation is ignored, and the one-argument form places the copy at the origin, where
    /// Unity keeps the original's position.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject g = original.build();
        g.transform.position = position;
        Loop.AwakeNew();
        return g;
    }

    // Destroys the object and its children now, or after t seconds of scaled time
    public static void Destroy(GameObject obj, float t = 0)
    {
        obj.dieIn = t;
        // Destroy with no delay takes effect at once here, while Unity holds it until the end of
        // the frame.
        if (t <= 0)
        {
            obj.Kill();
        }
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal Func<GameObject> build;
    internal float dieIn;
    internal bool destroyed;
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    // A prefab takes no part in frames: Instantiate builds a fresh copy with build
    public static GameObject Prefab(Func<GameObject> build)
    {
        GameObject g = new GameObject("Prefab") { build = build };
        all.Remove(g);
        return g;
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string tag) => this.tag == tag;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Inactive children are searched too; Unity by default looks only in active ones.
    /// </summary>
    public T GetComponentInChildren<T>() => transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(c => c != null);

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        Loop.born.Add(c);
        return c;
    }

    internal void Send(string method, object arg = null)
    {
        foreach (Component c in components.ToArray())
        {
            c.Call(method, arg);
        }
    }

    internal void Kill()
    {
        if (destroyed)
        {
            return;
        }
        destroyed = true;
        all.Remove(this);
        foreach (Transform child in transform.children.ToArray())
        {
            child.gameObject.Kill();
        }
        Send("OnDestroy");
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool started;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);

    // Calls the script's message method of that name, private or not, if it has one
    internal void Call(string method, object arg = null)
    {
        MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
    }
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
    internal List<Transform> children = new List<Transform>();
    private Transform up;
    public Vector3 localPosition;

    public Transform parent
    {
        get => up;
        // The local position is kept, so the world position shifts, whereas Unity keeps the world
        // position when the parent changes.
        set
        {
            up?.children.Remove(this);
            up = value;
            value?.children.Add(this);
        }
    }

    public Vector3 position
    {
        get => up == null ? localPosition : up.position + localPosition;
        set => localPosition = up == null ? value : value - up.position;
    }
}

// What the host does for the engine: frames and the contacts it gives
public static class Loop
{
    internal static List<Component> born = new List<Component>();

    internal static void AwakeNew()
    {
        while (born.Count > 0)
        {
            Component c = born[0];
            born.RemoveAt(0);
            c.Call("Awake");
        }
    }

    public static void Frame()
    {
        Time.deltaTime = Step * Time.timeScale;
        Input.down = Input.tapped;
        Input.tapped = false;
        AwakeNew();
        Send("Start", true);
        // FixedUpdate runs once each frame, even when timeScale is 0, while Unity runs it on a
        // fixed timestep, zero or more times a frame, and not while paused.
        Send("FixedUpdate", false);
        Send("Update", false);
        foreach (GameObject g in GameObject.all.ToArray())
        {
            if (g.dieIn > 0 && (g.dieIn -= Time.deltaTime) <= 0)
            {
                g.Kill();
            }
        }
    }

    public static void Run(float seconds)
    {
        for (int i = (int)MathF.Round(seconds / Step); i > 0; i--)
        {
            Frame();
        }
    }

    private static float Step => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

    private static void Send(string method, bool start)
    {
        foreach (GameObject g in GameObject.all.ToArray())
        {
            foreach (Component c in g.components.ToArray())
            {
                if (!g.destroyed && g.activeInHierarchy && c.started != start)
                {
                    c.started = true;
                    c.Call(method);
                }
            }
        }
    }

    // a and b touch: trigger messages if either collider is a trigger, else collision messages
    public static void Contact(GameObject a, GameObject b)
    {
        bool trigger = a.GetComponent<Collider2D>().isTrigger || b.GetComponent<Collider2D>().isTrigger;
        string m = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
        a.Send(m, trigger ? b.GetComponent<Collider2D>() : new Collision2D { gameObject = b });
        b.Send(m, trigger ? a.GetComponent<Collider2D>() : new Collision2D { gameObject = a });
    }
}
