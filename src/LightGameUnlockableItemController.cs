/*
 * Tracks unlocked items as PlayerPrefs integers keyed by item code, where 1 means unlocked; a
 * debug-build inspector flag reports every item unlocked.
 */
using UnityEngine;

public class LightGameUnlockableItemController : UnityUtility.SingletonMonoBehaviour<LightGameUnlockableItemController>
{
	[SerializeField]
	bool debugUnlockAll;

	public void UnlockItem(string itemCode)
	{
		PlayerPrefs.SetInt(itemCode, 1);
	}
	
	public bool CheckItemUnlocked(string itemCode)
	{
		if (IsDebugUnlockAll())
		{
			return true;
		}

		return PlayerPrefs.HasKey(itemCode) && PlayerPrefs.GetInt(itemCode) == 1;
	}
	
	bool IsDebugUnlockAll()
	{
		return Debug.isDebugBuild && debugUnlockAll;
	}
}
