// Stand-in of the Unity engine, written from its callers in src/: the frame, time, input, the log, the scenes, and
// the host's controls (Engine.Step runs one frame; Engine.Out receives the trace of what each frame changes).
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> Objects = new();
    public static TextWriter Out = Console.Out;
    public static bool quitting;
    internal static int frame;
    internal static bool building;
    internal static readonly List<Object> destroys = new();
    private static readonly Dictionary<(Type, string), MethodInfo> methods = new();

    // The components of the active objects, as they stand when the phase begins.
    internal static List<T> All<T>() => Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

    // Calls the script's method of that name, private ones and those of its base classes included.
    internal static void Send(Component component, string message, params object[] args)
    {
        var type = component.GetType();
        if (!methods.TryGetValue((type, message), out var method))
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; method == null && t != null; t = t.BaseType)
            {
                method = t.GetMethod(message, flags);
            }
            methods[(type, message)] = method;
        }
        method?.Invoke(component, args);
    }

    // Sends the message to the enabled behaviours of an active object.
    internal static void Send(GameObject target, string message, params object[] args)
    {
        foreach (var behaviour in target.components.OfType<Behaviour>().ToList())
        {
            if (behaviour.enabled && target.activeSelf)
            {
                Send(behaviour, message, args);
            }
        }
    }

    static void Call(string message)
    {
        foreach (var behaviour in All<Behaviour>())
        {
            if (behaviour.enabled && behaviour.gameObject.activeSelf)
            {
                Send(behaviour, message);
            }
        }
    }

    // Runs one frame of a fixed 0.02 s step.
    public static void Step()
    {
        frame++;
        foreach (var behaviour in All<Behaviour>().Where(b => b.enabled && !b.started))
        {
            behaviour.started = true;
            Send(behaviour, "Start");
        }
        Call("FixedUpdate");
        Physics.Step();
        Call("Update");
        All<Animator>().ForEach(a => a.Step());
        Call("LateUpdate");
        foreach (var obj in destroys.Where(o => !o.destroyed).Distinct().ToList())
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Objects.Remove(gameObject);
                Debug.Trace(gameObject.name, "destroyed");
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                Debug.Trace(component.name, component.GetType().Name + " destroyed");
            }
        }
        destroys.Clear();
        SceneManager.Step();
        Input.EndFrame();
    }
}

public static class Time
{
    public static float deltaTime => 0.02f;
    public static float time => Engine.frame * 0.02f;
}

public enum KeyCode
{
    Space,
    Escape,
}

// The host holds keys (W A S D, Space, Escape, Mouse0, Mouse1, ScrollUp, ScrollDown); they are down in the
// first frame after Hold.
public static class Input
{
    private static HashSet<string> held = new();
    private static HashSet<string> down = new();

    public static void Hold(IEnumerable<string> keys)
    {
        held = new HashSet<string>(keys);
        down = new HashSet<string>(held);
    }

    internal static void EndFrame() => down.Clear();

    static float Axis(string plus, string minus) => (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);

    public static float GetAxisRaw(string axisName) => axisName switch
    {
        "Horizontal" => Axis("D", "A"),
        "Vertical" => Axis("W", "S"),
        "Mouse ScrollWheel" => Axis("ScrollUp", "ScrollDown") * 0.1f,
        _ => throw new ArgumentException($"Input Axis {axisName} is not setup."),
    };

    public static float GetAxis(string axisName) => GetAxisRaw(axisName);
    public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
    public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
    public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
}

public static class Debug
{
    public static void Log(object message) => Trace("Log", message.ToString());
    public static void LogError(object message) => Trace("Error", message.ToString());

    // One line of the trace: the time, the object's name and what changed. Quiet while a scene is built.
    internal static void Trace(string who, string what)
    {
        if (!Engine.building)
        {
            Engine.Out.WriteLine($"{Time.time:0.00} {who}: {what}");
        }
    }
}

public static class Application
{
    public static void Quit() => Engine.quitting = true;
}
