// A plain stand-in for the Unity engine: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static Object Instantiate(Object original)
    {
        // Only a GameObject can be copied here, and the copy gets shallow copies of the components
        // after its Transform, with a fresh Transform at the origin. Unity accepts any Object and
        // keeps the original's position.
        GameObject source = (GameObject)original, copy = new GameObject(source.name);
        foreach (Component component in source.components.Skip(1)) copy.Add((Component)component.MemberwiseClone());
        return copy;
    }

    public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    internal bool active = true;
    public string tag = "Untagged";
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public static GameObject Find(string name) => scene.Find(o => o.active && o.name == name);
    public void SetActive(bool value) => active = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public static void print(object message) => Debug.Log(message);
}

public class HeaderAttribute(string header) : Attribute { }

public class Transform : Component
{
    private Transform parent;
    public Vector3 localPosition, localEulerAngles;//a child follows its parent's position only
    public Vector3 position { get => (parent?.position ?? default) + localPosition; set => localPosition = value + (parent?.position ?? default) * -1; }
    public void Rotate(Vector3 eulers) => localEulerAngles = localEulerAngles + eulers;

    /// <summary>
    /// worldPositionStays is ignored here. Unity, given true, would keep the world position
    /// instead.
    /// </summary>
    public void SetParent(Transform parent, bool worldPositionStays) => this.parent = parent;//the project keeps local positions
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 up = new(0, 1, 0), down = new(0, -1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * t;
    public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a + b * -1, a + b * -1));
    internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
}

public static class Mathf
{
    public static int Abs(int value) => Math.Abs(value);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public record struct Ray(Vector3 origin, Vector3 direction);

public struct RaycastHit
{
    public Vector3 point;
    public Transform transform;
}

public class SphereCollider : Component
{
    public float radius = 0.5f;
}

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)//direction of length 1
    {
        hit = default;
        foreach (SphereCollider collider in Object.FindObjectsOfType<SphereCollider>())
        {
            Vector3 m = origin + collider.transform.position * -1;
            float b = Vector3.Dot(m, direction), c = Vector3.Dot(m, m) - collider.radius * collider.radius;
            float t = -b - MathF.Sqrt(b * b - c);//NaN on a miss, below 0 from inside
            if (t >= 0 && t <= maxDistance)
            {
                maxDistance = t;
                hit.point = origin + direction * t;
                hit.transform = collider.transform;
            }
        }
        return hit.transform != null;
    }
}

public class Camera : Component
{
    public Ray ViewportPointToRay(Vector3 point)//60 degrees field of view; +x looks down
    {
        Vector3 angles = (transform.localEulerAngles + new Vector3(0.5f - point.y, point.x - 0.5f, 0) * 60) * (MathF.PI / 180);
        return new Ray(transform.position, new Vector3(MathF.Cos(angles.x) * MathF.Sin(angles.y), -MathF.Sin(angles.x), MathF.Cos(angles.x) * MathF.Cos(angles.y)));
    }
}

public enum KeyCode { Escape }

public static class Input
{
    internal static string[] words;
    /// <summary>
    /// The key argument is ignored, so any requested key reads as the line "esc". Unity checks the
    /// given key. GetMouseButtonDown likewise ignores which button is asked for.
    /// </summary>
    public static bool GetKeyDown(KeyCode key) => words[0] == "esc";
    public static bool GetMouseButtonDown(int button) => words[0] == "click";
    public static float GetAxisRaw(string axisName) => words[0] == "mouse" ? float.Parse(words[axisName == "Mouse X" ? 1 : 2]) : 0;
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static bool visible = true;
    public static CursorLockMode lockState;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Log(message);
}

public static class Application
{
    public static bool isPlaying;
    public static void Quit() => isPlaying = false;
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class ParticleSystem : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public static class GUILayout
{
    public static void Label(string text) => Console.WriteLine(text);
}

public static class Resources
{
    /// <summary>
    /// A path with no embedded resource makes the reader throw here, unlike Unity, which returns
    /// null.
    /// </summary>
    public static Object Load(string path)//a prefab names its component types
    {
        GameObject prefab = new GameObject(path);
        GameObject.scene.Remove(prefab);
        Assembly game = typeof(Resources).Assembly;
        foreach (string type in new System.IO.StreamReader(game.GetManifestResourceStream(path)).ReadToEnd().Split()) prefab.Add((Component)game.CreateInstance(type));
        return prefab;
    }
}

public static class PlayerLoop//not Unity's: a frame a typed line
{
    private static HashSet<MonoBehaviour> started = new();

    public static void Frame(string line)
    {
        Input.words = line.Split(' ');
        MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in behaviours.Where(started.Add)) Call(behaviour, "Start");
        foreach (string method in new[] { "Update", "OnGUI" }) foreach (MonoBehaviour behaviour in behaviours) Call(behaviour, method);
    }

    private static void Call(MonoBehaviour behaviour, string method) => behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null);
}
