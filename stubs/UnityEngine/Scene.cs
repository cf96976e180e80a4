// Stand-in for the Unity engine (not Unity's code): scenes. The host builds a scene's objects in its
// sceneLoaded handler; loading is immediate.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    internal string n;
    public string name => n ?? "";
}

public enum LoadSceneMode { Single, Additive }

public static class SceneManager
{
    static string active = "";
    public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
    public static Scene GetActiveScene() => new Scene { n = active };
    // Destroys every root object not kept by DontDestroyOnLoad, then raises sceneLoaded.
    public static void LoadScene(string sceneName)
    {
        foreach (var r in Host.SceneRoots()) if (!r.keep) Object.Destroy(r);
        active = sceneName;
        if (sceneLoaded == null) return;
        foreach (UnityAction<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
        {
            try { h(new Scene { n = sceneName }, LoadSceneMode.Single); }
            catch (Exception e) { Host.Report(e, "sceneLoaded"); }
        }
    }
    internal static void ResetAll() { active = ""; sceneLoaded = null; }
}
