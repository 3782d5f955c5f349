/*
 * Stand-in for the Tapjoy SDK: the namespace TapjoyUnity for what TapjoyManager and
 * TapjoyCallbacksSample call, and .Internal and .Internal.UnityCompat for what TapjoyUnityInit
 * names. It reaches no server and works only once ApiBindingAndroid.Install() ran. A placement's
 * content is ready a frame after it is requested, and a shown placement is dismissed on a later
 * frame. The currency balance starts at 0 and only a test sets it.
 */
using System;
using TapjoyUnity.Internal;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        internal static int balance;

        public static bool IsConnected { get; private set; }
        public static event Action<string, int> OnGetCurrencyBalanceResponse;

        public static void Connect()
        {
            IsConnected = ApiBindingAndroid.installed;
            Debug.Log(IsConnected ? "Tapjoy: connected" : "Tapjoy: connect failed, the binding is not installed");
        }

        public static void GetCurrencyBalance()
        {
            if (!IsConnected) return;
            Debug.Log("Tapjoy: currency balance " + balance);
            // The handler is called inside this call in the stub, whereas the real SDK answers
            // later, once its request to the server returns.
            if (OnGetCurrencyBalanceResponse != null) OnGetCurrencyBalanceResponse("gem", balance);
        }

        public static void SpendCurrency(int amount)
        {
            // A spend larger than the balance, or made while not connected, returns here without a
            // word; the real SDK reports a spend through its spend response and failure events.
            if (!IsConnected || amount > balance) return;
            balance -= amount;
            Debug.Log("Tapjoy: spent " + amount);
        }
    }

    public class TJPlacement
    {
        readonly string name;
        bool contentReady;

        public static event Action<TJPlacement> OnContentReady;

        TJPlacement(string name) { this.name = name; }

        public static TJPlacement CreatePlacement(string name) { return new TJPlacement(name); }

        public bool IsContentReady() { return contentReady; }

        public void RequestContent()
        {
            if (!Tapjoy.IsConnected) return;
            Debug.Log("Tapjoy: requesting " + name);
            Engine.Schedule(1, () =>
            {
                contentReady = true;
                Debug.Log("Tapjoy: " + name + " content ready");
                if (OnContentReady != null) OnContentReady(this);
            });
        }

        public void ShowContent()
        {
            if (!contentReady) return;
            contentReady = false;
            Debug.Log("Tapjoy: showing " + name);
            Engine.Schedule(2, () => Debug.Log("Tapjoy: " + name + " dismissed"));
        }
    }

    public abstract class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId() { return null; }
    }
}

namespace TapjoyUnity.Internal
{
    using TapjoyUnity.Internal.UnityCompat;

    public delegate TResult TapjoyFunc<TResult>();
    public delegate TResult TapjoyFunc<T, TResult>(T arg);

    public static class ApiBindingAndroid
    {
        internal static bool installed;

        public static void Install()
        {
            installed = true;
            Debug.Log("Tapjoy: Android binding installed");
        }
    }

    // The engine's scene events and queries, as TapjoyUnityInit hands them over.
    public static class UnityDependency
    {
        public static TapjoyFunc<int> sceneCount;
        public static TapjoyFunc<SceneCompat> GetActiveScene;
        public static TapjoyFunc<int, SceneCompat> GetSceneAt;
        public static TapjoyFunc<object, string> ToJson;

        public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene) { Debug.Log("Tapjoy: active scene " + newScene.name); }
        public static void OnSceneLoaded(SceneCompat scene, int mode) { Debug.Log("Tapjoy: scene loaded " + scene.name); }
        public static void OnSceneUnloaded(SceneCompat scene) { Debug.Log("Tapjoy: scene unloaded " + scene.name); }
    }
}

namespace TapjoyUnity.Internal.UnityCompat
{
    public class SceneCompat
    {
        public readonly object scene;
        public readonly bool isValid;
        public readonly int buildIndex;
        public readonly string name;
        public readonly string path;

        public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
        {
            this.scene = scene;
            this.isValid = isValid;
            this.buildIndex = buildIndex;
            this.name = name;
            this.path = path;
        }
    }
}
