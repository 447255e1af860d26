// Stand-in of the Unity engine, written from its callers in src/: objects, components, behaviours and transforms.
namespace UnityEngine;

public class Object
{
    private string _name;
    internal bool destroyed;

    public string name
    {
        get => this is Component c ? c.gameObject.name : _name;
        // Setting a component's name only stores it here, and reads still give the object's name;
        // in Unity the setter renames the GameObject.
        set => _name = value;
    }

    // Copies the prefab and its components into the running scene; the copy's Awake runs at once.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var component in original.components)
        {
            // Only the original's own components are copied here, shallowly; Unity also clones the
            // children.
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        Debug.Trace(copy.name, "instantiated");
        copy.components.ForEach(c => Engine.Send(c, "Awake"));
        return copy;
    }

    // Destroys an object or one component at the end of the frame.
    public static void Destroy(Object obj)
    {
        Engine.destroys.Add(obj);
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public readonly Transform transform;
    public string tag = "Untagged";
    public int layer;

    public bool activeSelf { get; private set; } = true;

    // A new object joins the running scene; a prefab is taken out of Engine.Objects by the host.
    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.Objects.Add(this);
    }

    public void SetActive(bool value)
    {
        if (activeSelf != value)
        {
            activeSelf = value;
            Debug.Trace(name, value ? "activated" : "deactivated");
        }
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() where T : class
    {
        // Inactive objects are searched too here; Unity's call without arguments skips components
        // on inactive objects.
        return GetComponent<T>() ?? Engine.Objects.Where(o => o.transform.parent == transform)
            .Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }
}

public class Behaviour : Component
{
    private bool _enabled = true;
    internal bool started;

    public bool enabled
    {
        get => _enabled;
        set
        {
            if (_enabled != value)
            {
                _enabled = value;
                Debug.Trace(name, GetType().Name + (value ? " enabled" : " disabled"));
            }
        }
    }
}

public class MonoBehaviour : Behaviour
{
}

public class ScriptableObject : Object
{
}

public class SerializeFieldAttribute : Attribute
{
}

public class CreateAssetMenuAttribute : Attribute
{
    public string menuName;
}

// A child keeps its local offset and turns with its parent.
public class Transform : Component
{
    /// <summary>
    /// A plain field here, so assigning it keeps the local offset; Unity's parent setter keeps the
    /// world position instead.
    /// </summary>
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 up => rotation * Vector3.up;

    public void LookAt(Vector3 worldPosition)
    {
        rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
    }
}
