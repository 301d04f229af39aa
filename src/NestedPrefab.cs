/*
 * On Awake, clones the assigned prefab as a child with a reset local transform, unless an instance
 * is already stored or no prefab is set.
 */
using UnityEngine;

public class NestedPrefab : MonoBehaviour
{
	[SerializeField]
	GameObject prefab;

	[SerializeField, HideInInspector]
	GameObject instance;

	void Awake()
	{
		Instantiate();
	}

	void Instantiate()
	{
		if (instance == null && prefab != null)
		{
			instance = UnityUtility.InstantiateUtilities.InstantiateInside(prefab, this.transform);
		}
	}

	void Destroy()
	{
		if (instance != null)
			DestroyImmediate(instance);
	}
}
