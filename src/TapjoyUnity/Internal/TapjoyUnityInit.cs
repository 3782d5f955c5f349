/*
 * On the first Awake of any instance, installs the Android API binding and connects Unity's scene
 * manager to UnityDependency. Scene change, load and unload events are forwarded to it. Scene
 * count, the active scene, scene lookup by index and JSON serialization are supplied as delegates.
 * Scenes are always passed as SceneCompat snapshots made by Wrap.
 */
using TapjoyUnity.Internal.UnityCompat;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
    [AddComponentMenu("")]
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// Static and never reset, so later instances and later Awake calls skip all setup, and the
        /// handlers are subscribed only once per process.
        /// </summary>
        private static bool initialized = false;

        void Awake()
        {
            if (!initialized) {
                initialized = true;

                ApiBindingAndroid.Install();

                SceneManager.activeSceneChanged += (UnityAction<Scene, Scene>) ((Scene oldScene, Scene newScene) => {
                    UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
                });

                SceneManager.sceneLoaded += (UnityAction<Scene, LoadSceneMode>) ((Scene scene, LoadSceneMode mode) => {
                    UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
                });

                SceneManager.sceneUnloaded += (UnityAction<Scene>) ((Scene scene) => {
                    UnityDependency.OnSceneUnloaded(Wrap(scene));
                });

                UnityDependency.sceneCount = (TapjoyFunc<int>) (() => {
                    return SceneManager.sceneCount;
                });

                UnityDependency.GetActiveScene = (TapjoyFunc<SceneCompat>) (() => {
                    return Wrap(SceneManager.GetActiveScene());
                });

                UnityDependency.GetSceneAt = (TapjoyFunc<int, SceneCompat>) ((int index) => {
                    return Wrap(SceneManager.GetSceneAt(index));
                });

                UnityDependency.ToJson = (TapjoyFunc<object, string>) JsonUtility.ToJson;
            }
        }

        /// <summary>
        /// Copies the scene's validity, build index, name and path at call time, so the snapshot
        /// does not follow later changes.
        /// </summary>
        private static SceneCompat Wrap (Scene scene) {
            return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
