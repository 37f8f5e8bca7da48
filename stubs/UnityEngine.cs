// Stand-in for the Unity engine: what src/ and Program.cs call, run a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    bool destroyed;
    public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
    public static T FindObjectOfType<T>() => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject { transform = original.transform with { position = position } };
        copy.components.AddRange(original.components.Select(c => (Component)c.MemberwiseClone()));
        copy.components.ForEach(c => c.gameObject = copy);
        return copy;
    }

    public static void Destroy(Object obj)
    {
        // Destruction takes effect at once and drops the object from the scene list, whereas Unity
        // destroys after the current update loop.
        obj.destroyed = true;
        GameObject.scene.Remove(obj as GameObject);
    }
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    public Transform transform = new();
    public bool activeSelf = true;
    public GameObject() => scene.Add(this);
    public GameObject gameObject => this;
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal static List<IEnumerator> routines = new();
    bool started;
    public void StartCoroutine(IEnumerator routine) => routines.Add(routine);
    void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    static IEnumerable<MonoBehaviour> Live() => GameObject.scene.ToList().Where(g => g.activeSelf && g).SelectMany(g => g.components.OfType<MonoBehaviour>());

    internal static void Frame(GameObject clicked)
    {
        clicked?.GetComponent<MonoBehaviour>().Send("OnMouseDown");
        foreach (var behaviour in Live().Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        foreach (var behaviour in Live().Where(b => b.started))
        {
            behaviour.Send("Update");
        }
        routines.RemoveAll(routine => !(routine.Current is WaitForSeconds wait && (wait.seconds -= Time.deltaTime) > 0) && !routine.MoveNext());
        Input.anyKeyDown = Input.mouseDown = false;
    }
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public record Transform
{
    public Vector3 position, localScale = Vector3.one;
}

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 one => new(1, 1, 1);
    public static Vector3 operator *(Vector3 v, float d) => new(v.x * d, v.y * d, v.z * d);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Bounds
{
    public Vector3 min, max;
}

public record struct Color(float r, float g, float b)
{
    public static Color HSVToRGB(float H, float S, float V)
    {
        float Channel(float n) => V - V * S * Mathf.Clamp01(2 - Math.Abs((n + H * 6) % 6 - 2));
        return new(Channel(5), Channel(3), Channel(1));
    }
}

public static class Mathf
{
    public static int FloorToInt(float f) => (int)Math.Floor(f);
    public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Time
{
    /// <summary>
    /// Fixed at one sixtieth of a second, whereas Unity measures each frame's real duration.
    /// </summary>
    public const float deltaTime = 1f / 60;
}

public static class Input
{
    public static bool anyKeyDown;
    internal static bool mouseDown;
    /// <summary>
    /// Ignores the button, so any button reads as pressed, unlike Unity, which checks the given
    /// button.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => mouseDown;
}

public static class PlayerPrefs
{
    public static string PathOf(string key) => AppContext.BaseDirectory + key + ".pref";
    public static bool HasKey(string key) => File.Exists(PathOf(key));
    public static int GetInt(string key) => HasKey(key) ? int.Parse(File.ReadAllText(PathOf(key))) : 0;
    public static void SetInt(string key, int value) => File.WriteAllText(PathOf(key), value.ToString());
}

public class Animator : Component
{
    public float speed = 1;
    public string state = "idle";
    internal float time;
    /// <summary>
    /// Switches state at once and ignores the duration, whereas Unity blends between states over
    /// that time.
    /// </summary>
    public void CrossFade(string stateName, float duration) => (state, time) = (stateName, 0);
}

public class SpriteRenderer : Component
{
    public Color color;
}

public class ParticleSystem : Component
{
    public float rateOverTime;
    public ParticleSystem emission => this;
}

public class AudioSource : Component
{
    public AudioClip clip;
    public float volume = 1;
    public bool isPlaying;
    /// <summary>
    /// Only sets the flag, so no sound plays and isPlaying never goes back to false, unlike Unity.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class AudioClip : Object
{
}
