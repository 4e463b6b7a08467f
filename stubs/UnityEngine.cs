// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts call and
// that the host needs to drive them. No physics, rendering or audio: contacts, clicks and keys come
// from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    // The object and its children leave the scene at the end of the frame.
    public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

    // Copies the original's object, with its children and its components' field values, into the
    // scene, and returns the copy's component of the same type.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
    {
        return Copy(original.gameObject, null, position, rotation).GetComponent<T>();
    }

    private static GameObject Copy(GameObject original, Transform parent, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
        copy.transform.parent = parent;
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (Component component in original.components.Skip(1))
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        foreach (Transform child in original.transform)
        {
            Copy(child.gameObject, copy.transform, child.position, child.rotation);
        }
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal bool active = true;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

    public T GetComponentInParent<T>() where T : class
    {
        return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
    }

    // Calls the named method, private ones included, on every script of an active object.
    public void SendMessage(string methodName, object value = null)
    {
        if (!activeInHierarchy)
        {
            return;
        }
        foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
        {
            script.Call(methodName, value);
        }
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;

    // Runs the routine up to its first yield; the frames resume it after their updates.
    public void StartCoroutine(IEnumerator routine) => new Engine.Routine { owner = this, steps = routine }.Step();

    internal void Call(string methodName, object value)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
    }
}

public class Transform : Component, IEnumerable
{
    private Transform parentTransform;
    private readonly List<Transform> children = new();
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

    // Turns by Euler degrees about its own axes.
    public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
}

public class Collider : Component
{
}

public class Collision
{
    public GameObject gameObject;
}

public class Rigidbody : Component
{
    public Vector3 linearVelocity;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 forward => new Vector3(0, 0, 1);

    public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
    private System.Numerics.Quaternion value;

    public static Quaternion identity => new Quaternion { value = System.Numerics.Quaternion.Identity };

    // Turns by z, then x, then y degrees.
    public static Quaternion Euler(Vector3 degrees)
    {
        float radians = MathF.PI / 180;
        return new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(degrees.y * radians, degrees.x * radians, degrees.z * radians) };
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { value = a.value * b.value };

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        System.Numerics.Vector3 turned = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), q.value);
        return new Vector3(turned.X, turned.Y, turned.Z);
    }
}

public static class Time
{
    public static float timeScale = 1;
    public static float deltaTime;
    public static float time;
}

public enum KeyCode
{
    Escape,
    Mouse0
}

public static class Input
{
    internal static readonly HashSet<KeyCode> down = new();

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    // For the host: the key is down in the next frame.
    public static void Press(KeyCode key) => down.Add(key);
}

public enum CursorLockMode
{
    None,
    Locked
}

public static class Cursor
{
    public static CursorLockMode lockState;
}

public static class Application
{
    // Set by Quit for the host to read; the process goes on.
    public static bool quitRequested;

    public static void Quit() => quitRequested = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class WaitForSeconds
{
    public readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class SerializeField : Attribute
{
}

public class HideInInspector : Attribute
{
}
