// Stand-in for the app-promotion wall plug-in (APUnityPlugin): its calls are logged.
using UnityEngine;

public static class APUnityPlugin
{
	public static void AndroidInitialize()
	{
		Debug.Log("APUnityPlugin: initialized");
	}

	public static void ShowAppliPromotionWall(string option, bool landscape, bool subView)
	{
		Debug.Log("APUnityPlugin: app-promotion wall shown");
	}
}
