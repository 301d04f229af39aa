/*
 * Shows one of two button prefabs inside this object depending on whether an item code is
 * unlocked, checking each time the object is enabled. Switching destroys the previous instance
 * first, and a missing prefab leaves no button shown.
 */
using UnityEngine;
using UnityUtility;

public class LightGameUnlockableButton : MonoBehaviour 
{
	[SerializeField]
	GameObject lockedButton;
	[SerializeField]
	GameObject unlockedButton;
	GameObject instance;
	
	[SerializeField]
	string itemCode = "someItem";

	void OnEnable()
	{
		if (LightGameUnlockableItemController.SharedInstance.CheckItemUnlocked(itemCode))
		{
			UnlockButton();
		}
		else
		{
			LockButton();
		}
	}

	public void LockButton()
	{
		CreateButtonWithPrefab(lockedButton);
	}

	public void UnlockButton()
	{
		CreateButtonWithPrefab(unlockedButton);
	}

	void CreateButtonWithPrefab(GameObject prefab)
	{
		DestroyButtonInstance();

		if (prefab == null)
		{
			return;
		}

		instance = InstantiateUtilities.InstantiateInside(prefab, transform);
	}

	void DestroyButtonInstance()
	{
		if (instance != null)
		{
			Destroy(instance);
		}
		instance = null;
	}
}
