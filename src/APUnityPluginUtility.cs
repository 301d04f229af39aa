using UnityEngine;

/// <summary>
/// AP unity plugin utility.
/// </summary>
public class APUnityPluginUtility
{
	public static void AMoAdSDKInit ()
	{
		// Only the Android initializer is called, and nothing runs in the editor.
		if (!Application.isEditor) {
			APUnityPlugin.AndroidInitialize();
		}
	}
}
