// A plain stand-in for the Unity engine.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Keeps every object in one scene list, and Step sends Start once, then FixedUpdate, to each
/// component.
/// </summary>
public class GameObject
{
    internal static readonly List<GameObject> scene = new();
    readonly List<Component> components = new();
    public Transform transform;

    public GameObject()
    {
        scene.Add(this);
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

    Component Add(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        component.Send("Awake");
        return component;
    }

    internal T Get<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var copy = new GameObject();
        copy.transform.parent = parent;
        // Copies component types but no field values or children, unlike Unity's clone.
        foreach (var component in original.components.Skip(1))
            copy.Add(component.GetType());
        return copy;
    }

    public static void Step()
    {
        var all = scene.SelectMany(gameObject => gameObject.components).ToList();
        foreach (var component in all.Where(component => !component.started))
        {
            component.started = true;
            component.Send("Start");
        }
        foreach (var component in all) component.Send("FixedUpdate");
    }
}

public class Component
{
    public GameObject gameObject;
    internal bool started;

    public Transform transform => gameObject.transform;

    internal void Send(string message) => GetType().GetMethod(message, BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(this, null);

    public T GetComponentInParent<T>() where T : Component => gameObject.Get<T>() ?? transform.parent?.GetComponentInParent<T>();

    public T GetComponentInChildren<T>() where T : Component =>
        gameObject.Get<T>() ?? GameObject.scene.Where(child => child.transform.parent == transform).Select(child => child.transform.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);

    /// <summary>
    /// Removes the object at once, ignoring the delay, unlike Unity, which waits that many seconds.
    /// </summary>
    public static void Destroy(GameObject gameObject, float delay) => GameObject.scene.Remove(gameObject);
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine)
    {
        // Runs the whole routine at once, unlike Unity, which resumes it across frames after each
        // yield.
        while (routine.MoveNext()) { }
    }
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation;

    public Vector3 position => (parent?.position ?? Vector3.zero) + localPosition;
}

public struct Vector3
{
    public float x, y, z;

    public static Vector3 zero => new();
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new() { x = a.x + b.x, y = a.y + b.y, z = a.z + b.z };
}

public struct Quaternion
{
    public static Quaternion identity => new();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class ParticleSystem : Component
{
    public bool isPlaying;

    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class UnityEvent
{
    Action listeners;

    public void AddListener(Action listener) => listeners += listener;
    public void Invoke() => listeners?.Invoke();
}

public record AssetBundleCreateRequest(AssetBundle assetBundle);
public record AssetBundleRequest(object asset);

public class AssetBundle
{
    string[] names;

    public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new(new AssetBundle { names = File.ReadAllLines(path) });

    public AssetBundleRequest LoadAssetAsync(string name, Type type) => new(names.Contains(name) ? new GameObject().AddComponent<ParticleSystem>().gameObject : null);
}
