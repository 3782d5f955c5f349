/*
 * Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). No ad is fetched or shown: an ad is
 * ready once the SDK is initialized, and a shown ad reports its result on a later frame, Finished
 * when initialized and Failed when not.
 */
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("UnityAds: initialized");
        }

        public static bool IsReady(string placementId) { return isInitialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("UnityAds: showing " + placementId);
            Engine.Schedule(1, () =>
            {
                Debug.Log("UnityAds: " + placementId + " " + result);
                if (options != null && options.resultCallback != null) options.resultCallback(result);
            });
        }
    }
}
