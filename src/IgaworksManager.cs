/*
 * Starts the IGAworks Android plugin when the object wakes, then ends its session when the app
 * goes to the background and starts one when it returns.
 */
using UnityEngine;
using IgaworksUnityAOS;

public class IgaworksManager : MonoBehaviour
{    
    // Use this for initialization
    void Awake ()
    {
        IgaworksUnityPluginAOS.InitPlugin();
    }

    void Start ()
    {        
        Debug.Log ("Current Unity version is " + "UNITY_5_3_OR_NEWER");
    }

    /// <summary>
    /// Unity passes true when the app pauses and false when it resumes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if( pauseStatus )
        {
            Debug.Log ("go to Background");
            IgaworksUnityPluginAOS.Common.endSession();
        }
        else
        {
            Debug.Log ("go to Foreground");
            IgaworksUnityPluginAOS.Common.startSession();
        }              
    }	
}
