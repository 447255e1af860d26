// Stand-in of the Unity engine, written from its callers in src/: scenes that the host registers and loads.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    private static readonly Dictionary<string, Action> scenes = new();
    private static string pending;

    // The host registers each scene under its name, with the code that builds it.
    public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

    public static void LoadScene(string sceneName)
    {
        if (scenes.ContainsKey(sceneName))
        {
            pending = sceneName;
        }
        else
        {
            Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
        }
    }

    // At the end of the frame the old scene's objects go, the new one is built, then its Awake calls run.
    internal static void Step()
    {
        if (pending == null)
        {
            return;
        }
        var sceneName = pending;
        pending = null;
        Engine.Objects.Clear();
        Engine.building = true;
        scenes[sceneName]();
        Engine.building = false;
        Debug.Trace("Scene", "loaded " + sceneName);
        Engine.All<Component>().ForEach(c => Engine.Send(c, "Awake"));
    }
}
