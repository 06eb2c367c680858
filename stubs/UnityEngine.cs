//Stand-in for the Unity engine, which draws and plays nothing: only the members the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class Object {
    /// <summary>
    /// Only null is false here; in Unity a destroyed object also tests false.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;
    public static T[] FindObjectsOfType<T>() => GameObject.All.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object {
    public static List<GameObject> All = new();
    public List<Component> components = new();
    public bool activeSelf = true;
    public Transform transform = new();

    public GameObject() => All.Add(this);

    public T AddComponent<T>() where T : Component, new() {
        T component = new() { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// Components without the method are skipped silently; by default Unity logs an error when no
    /// component receives the message.
    /// </summary>
    public void SendMessage(string name, object arg = null) {
        foreach (Component c in components.ToArray())
            c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, arg == null ? null : new[] { arg });
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Transform : Object {
    public Vector3 position, forward;
    public void LookAt(Vector3 target) => forward = (target - position).normalized;
}

public class Collider : Component {
    public Vector3 size = new(1, 1, 1);
    public bool isTrigger;
    internal HashSet<Collider> entered = new();

    internal bool Holds(Vector3 p) {
        Vector3 d = p - transform.position;
        return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
    }
}

public class ParticleSystem : Component {
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class Sprite : Object { }

public record struct Vector3(float x, float y, float z) {
    public static Vector3 zero => default;
    public static Vector3 down => new(0, -1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => this * (1 / magnitude);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
}

public record struct Color(float r, float g, float b, float a = 1);

public record struct Ray(Vector3 origin, Vector3 direction);

public struct RaycastHit {
    public Collider collider;
}

public static class Mathf {
    public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Random {
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time {
    public static float time, deltaTime;
}

public static class Input {
    public static bool down, up;
    public static bool GetMouseButtonDown(int button) => down;
    public static bool GetMouseButtonUp(int button) => up;
}

public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Physics {
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
        Collider[] colliders = Object.FindObjectsOfType<Collider>().Where(c => !c.Holds(ray.origin)).ToArray();
        hit = default;
        // Samples points every 0.05 along the ray, so thinner colliders can be missed; Unity
        // intersects exactly.
        for (float d = 0; d <= maxDistance && !hit.collider; d += .05f)
            hit.collider = colliders.FirstOrDefault(c => c.Holds(ray.origin + ray.direction * d));
        return hit.collider;
    }

    public static void Simulate() {
        Collider[] colliders = Object.FindObjectsOfType<Collider>();
        foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            foreach (Collider other in colliders)
                if (other != trigger && trigger.Holds(other.transform.position) && trigger.entered.Add(other))
                    trigger.gameObject.SendMessage("OnTriggerEnter", other);
    }
}
