/*
 * Stand-in for Unity's SceneManagement (one scene, the one the start builds, with its loaded,
 * unloaded and active-scene events) and Networking (UnityWebRequest, which nothing in the game
 * starts: a request made with it reaches no server and has no response headers).
 */
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
        public int buildIndex { get { return 0; } }
        public bool IsValid() { return !string.IsNullOrEmpty(name); }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount { get { return Engine.roots.Count > 0 ? 1 : 0; } }
        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
        public static Scene GetSceneAt(int index) { return GetActiveScene(); }

        internal static void RaiseLoaded(Scene scene)
        {
            if (sceneLoaded != null) Engine.Guard(() => sceneLoaded(scene, LoadSceneMode.Single));
            if (activeSceneChanged != null) Engine.Guard(() => activeSceneChanged(new Scene(), scene));
        }

        internal static void RaiseUnloaded(Scene scene)
        {
            if (sceneUnloaded != null) Engine.Guard(() => sceneUnloaded(scene));
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        public string url { get; set; }

        public UnityWebRequest(string url) { this.url = url; }

        public UnityWebRequestAsyncOperation Send()
        {
            Debug.LogWarning("UnityWebRequest: no network here, " + url + " not requested");
            return new UnityWebRequestAsyncOperation();
        }

        public string GetResponseHeader(string name) { return null; }
    }
}
