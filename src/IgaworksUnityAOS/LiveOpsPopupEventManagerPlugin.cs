#if UNITY_ANDROID
using UnityEngine;

namespace IgaworksUnityAOS
{
	class LiveOpsPopupEventManagerPlugin
	{
		private AndroidJavaObject popupEventMgrAndroidObject;

		public LiveOpsPopupEventManagerPlugin(IgawLiveOpsPopupUnityEventListener listener)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			this.popupEventMgrAndroidObject = new AndroidJavaObject("com.igaworks.unity.plugin.IgawLiveOpsPopupEventManager", jo, new AJPLiveOpsPopupUnityEventListener(listener));
		}
	}
}
#endif
