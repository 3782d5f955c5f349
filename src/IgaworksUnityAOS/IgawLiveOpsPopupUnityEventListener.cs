/*
 * Declares a two-callback popup listener interface, for popup clicks and cancel-button clicks,
 * identically in two namespaces.
 */
namespace IgaworksUnityAOS
{
	interface IgawLiveOpsPopupUnityEventListener
	{
		void onPopupClick();
		void onCancelPopupBtnClick();
	}
}
namespace IgaworksUnityAOS.IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
	interface IgawLiveOpsPopupUnityEventListener
	{
		void onPopupClick();
		void onCancelPopupBtnClick();
	}
}
