// A plain stand-in for the Unity engine, written from what src/ calls: no physics, rendering or sound.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 zero;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);

    public static Vector2 MoveTowards(Vector2 from, Vector2 to, float step)
    {
        Vector2 way = to - from;
        float length = MathF.Sqrt(way.x * way.x + way.y * way.y);
        return length <= step ? to : from + way * (step / length);
    }

    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3
{
    /// <summary>
    /// Left as all zeros here, unlike Unity's (0, 0, 1); AngleAxis ignores its axis anyway.
    /// </summary>
    public static Vector3 forward;
}

public struct Quaternion
{
    public float angle; // about z, in degrees

    public static Quaternion AngleAxis(float angle, Vector3 axis) => new() { angle = angle };

    public static Quaternion Slerp(Quaternion from, Quaternion to, float t)
    {
        float turn = ((to.angle - from.angle) % 360 + 540) % 360 - 180;
        return new() { angle = from.angle + turn * Math.Clamp(t, 0, 1) };
    }
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Time
{
    /// <summary>
    /// deltaTime stays 0.02 here whatever timeScale is, while Unity scales it.
    /// </summary>
    public static float timeScale = 1, fixedDeltaTime = 0.02f, deltaTime = 0.02f;
}

public record WaitForSeconds(float seconds);

public record Collision2D(GameObject gameObject);

public record AudioClip(string name, float length)
{
    public bool LoadAudioData() => true;
}

public static class PlayerPrefs
{
    static Dictionary<string, float> saved = new();
    public static bool HasKey(string key) => saved.ContainsKey(key);
    public static void SetFloat(string key, float value) => saved[key] = value;
    /// <summary>
    /// A missing key throws here, where Unity returns 0. Values also last only while the process
    /// runs.
    /// </summary>
    public static float GetFloat(string key) => saved[key];
}

public static class AudioListener
{
    public static float volume = 1;
}

public static class Application
{
    public static void Quit()
    {
        Console.WriteLine("quit");
        Environment.Exit(0);
    }
}

public class Transform
{
    public Vector2 position;
    public Quaternion rotation;
}

public class MonoBehaviour
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    /// <summary>
    /// No match throws here, where Unity returns null.
    /// </summary>
    public T GetComponent<T>() => gameObject.components.OfType<T>().First();
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

public class AudioSource : MonoBehaviour
{
    public AudioClip clip;
    public void Play() => Console.WriteLine($"playing {clip.name}");
}

public class Rigidbody2D : MonoBehaviour
{
    public Vector2 linearVelocity;
    public float gravityScale = 1;
    public bool freezeRotation;
    public Vector2 position => transform.position;
    public void MovePosition(Vector2 position) => transform.position = position;
}

public class GameObject
{
    public string tag;
    public bool activeInHierarchy = true;
    public Transform transform = new();
    internal List<MonoBehaviour> components = new();

    public GameObject() => Engine.scene.Add(this);

    public void SetActive(bool value) => activeInHierarchy = value;
    public bool CompareTag(string tag) => this.tag == tag;

    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        T component = new() { gameObject = this };
        components.Add(component);
        return component;
    }

    public void SendMessage(string methodName, object value = null) => Engine.Call(new[] { this }, methodName, value);
}

public static class Engine
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal static List<GameObject> scene = new();
    static List<(IEnumerator routine, double due)> waiting = new();
    static double now;
    public static Action<string> build;

    internal static void Load(string sceneName)
    {
        scene.Clear();
        waiting.Clear();
        build(sceneName);
        Call(scene, "Awake");
        Call(scene, "Start");
    }

    public static void Wait(float seconds)
    {
        for (int step = (int)Math.Round(seconds / Time.fixedDeltaTime); step > 0 && Time.timeScale > 0; step--)
        {
            now += Time.fixedDeltaTime * Time.timeScale;
            Call(scene.Where(o => o.activeInHierarchy), "FixedUpdate");
            foreach (var wait in waiting.Where(w => w.due <= now + 1e-4).ToList())
            {
                waiting.Remove(wait);
                Resume(wait.routine);
            }
        }
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            // Every yielded value is cast to WaitForSeconds, so yielding null throws here, while
            // Unity waits one frame.
            waiting.Add((routine, now + ((WaitForSeconds)routine.Current).seconds));
        }
    }

    internal static void Call(IEnumerable<GameObject> objects, string methodName, object value = null)
    {
        foreach (MonoBehaviour script in objects.SelectMany(o => o.components).ToList())
        {
            script.GetType().GetMethod(methodName, Any)?.Invoke(script, value == null ? null : new[] { value });
        }
    }

    // What a scene file does: sets a script's field by name.
    public static T Set<T>(this T component, string field, object value) where T : MonoBehaviour
    {
        component.GetType().GetField(field, Any).SetValue(component, value);
        return component;
    }
}
