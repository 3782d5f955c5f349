/*
 * Stand-in for the Igaworks analytics plugin for Android (IgaworksUnityAOS). Nothing is sent:
 * each call logs one line.
 */
using UnityEngine;

namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public static void InitPlugin() { Debug.Log("Igaworks: InitPlugin"); }

        public static class Common
        {
            public static void startSession() { Debug.Log("Igaworks: startSession"); }
            public static void endSession() { Debug.Log("Igaworks: endSession"); }
        }

        public static class Adbrix
        {
            public static void retention(string activityName) { Debug.Log("Igaworks: Adbrix retention " + activityName); }
            public static void firstTimeExperience(string activityName) { Debug.Log("Igaworks: Adbrix firstTimeExperience " + activityName); }
        }
    }
}
