/*
 * Opens other-app promotion: the ad SDK is initialised in Awake. On iPhone, a click shows the
 * promotion wall if the remote showOptions flag is set and otherwise opens a web page. On Android
 * it always shows the wall and sets ignoreNextReboot on ShowPopupOnReboot.
 */
using UnityEngine;

public class OtherAppsButton : MonoBehaviour
{
	private void Awake()
	{
		APUnityPluginUtility.AMoAdSDKInit();
	}

	private void OnClick()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Services.main.GetService<DebuClickerRemoteController>().showOptions)
				APUnityPlugin.ShowAppliPromotionWall(string.Empty, false, false);
			else
				Application.OpenURL("http://otherapps.example/works_ios.html");
		}
		else if (Application.platform == RuntimePlatform.Android) {
			APUnityPlugin.ShowAppliPromotionWall(string.Empty, false, false);
			var showPopupOnReboot = GameObject.FindWithTag("ShowPopupOnReboot").GetComponent<ShowPopupOnReboot>();
			showPopupOnReboot.ignoreNextReboot = true;
		}
	}
}
