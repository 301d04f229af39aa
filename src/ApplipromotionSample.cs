/*
 * Sample that initialises the plugin on Start and draws a 100x50 button in the top-left corner
 * that opens the promotion wall.
 */
using UnityEngine;

public class ApplipromotionSample : MonoBehaviour
{

	/// <summary>
	/// Init this instance.
	/// </summary>
	void Start ()
	{
		APUnityPluginUtility.AMoAdSDKInit();
	}
	
	
	void OnGUI()
	{
		if (GUI.Button (new Rect (0, 0, 100, 50), "Show Wall")) {
			APUnityPlugin.ShowAppliPromotionWall (string.Empty, false, false);
		}
	}
}
