// Stand-in for the engine: math, time, input, settings, resources, physics and events, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 left => new Vector2(-1, 0);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 back => new Vector3(0, 0, -1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public static float Magnitude(Vector3 v) => MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
}

public struct Quaternion
{
    /// <summary>
    /// identity here is the all-zero default, unlike Unity's identity of (0, 0, 0, 1).
    /// </summary>
    public static Quaternion identity => default;
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime { get; internal set; }
}

public static class Input
{
    internal static bool down;
    // Set by the host for a mouse click: GetMouseButtonDown(0) is true in the next frame
    public static bool tapped;

    public static bool GetMouseButtonDown(int button) => button == 0 && down;
}

public static class Application
{
    public static int targetFrameRate = -1;
    public static bool quit;

    /// <summary>
    /// Only sets the flag that the host's input loop checks, where a Unity player build closes the
    /// application.
    /// </summary>
    public static void Quit() => quit = true;
}

public static class Random
{
    private static System.Random rng = new System.Random();

    public static int Range(int min, int max) => rng.Next(min, max);
}

// Settings kept in a plain file in the working folder
public static class PlayerPrefs
{
    public const string path = "prefs.txt";

    private static Dictionary<string, string> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

    private static void Set(string key, IFormattable value)
    {
        Dictionary<string, string> d = Read();
        d[key] = value.ToString(null, CultureInfo.InvariantCulture);
        File.WriteAllLines(path, d.Select(p => p.Key + "=" + p.Value));
    }

    // Ints are kept as whole numbers, which read back exactly as floats
    public static int GetInt(string key, int defaultValue = 0) => (int)GetFloat(key, defaultValue);

    public static float GetFloat(string key, float defaultValue = 0) => Read().TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

    public static void SetInt(string key, int value) => Set(key, value);

    public static void SetFloat(string key, float value) => Set(key, value);
}

public static class Resources
{
    public static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

    public static Object Load(string path) => prefabs.GetValueOrDefault(path);
}

public class Material
{
    public Vector2 mainTextureOffset;
}

public class MeshRenderer : Component
{
    public Material material = new Material();
}

// Plays its clip for length seconds on start or Play, then sends its event to the object's scripts
public class Animation : Component
{
    public float length = 0.5f;
    public string endEvent;
    private float time = -1;

    public void Play() => time = 0;

    public void Stop() => time = -1;

    private void Start() => Play();

    private void Update()
    {
        if (time >= 0 && (time += Time.deltaTime) >= length)
        {
            time = -1;
            if (endEvent != null)
            {
                gameObject.Send(endEvent);
            }
        }
    }
}

public enum RigidbodyType2D
{
    Dynamic,
    Kinematic,
    Static
}

public enum ForceMode2D
{
    Force,
    Impulse
}

// Moves the body by its velocity each frame, with gravity on Dynamic ones; no collision detection
public class Rigidbody2D : Component
{
    private RigidbodyType2D type;
    public bool simulated = true;
    public Vector2 velocity;

    public RigidbodyType2D bodyType
    {
        get => type;
        set
        {
            type = value;
            if (value == RigidbodyType2D.Static)
            {
                velocity = default;
            }
        }
    }

    /// <summary>
    /// Mass is ignored and Force uses the frame's scaled step, where Unity divides by mass and uses
    /// the fixed timestep.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;

    private void FixedUpdate()
    {
        if (simulated && type != RigidbodyType2D.Static)
        {
            if (type == RigidbodyType2D.Dynamic)
            {
                velocity += Vector2.up * (-9.81f * Time.deltaTime);
            }
            transform.position += new Vector3(velocity.x, velocity.y, 0) * Time.deltaTime;
        }
    }
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class Collision2D
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;
}

public class UnityEvent
{
    private Action calls;

    public void AddListener(Action call) => calls += call;

    public void Invoke() => calls?.Invoke();
}

public class UnityEvent<T>
{
    private Action<T> calls;

    public void AddListener(Action<T> call) => calls += call;

    public void Invoke(T arg) => calls?.Invoke(arg);
}
