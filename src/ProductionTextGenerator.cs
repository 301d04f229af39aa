using ScottGarland;
using UnityEngine;

public class ProductionTextGenerator : MonoBehaviour
{
	public GameObject prefab;

	/// <summary>
	/// Spawns a floating "+kcal" label at a world position that rises by distance local units over
	/// duration seconds and is destroyed at the end. The object is returned so callers can adjust
	/// it, as Lunchbox does by scaling it.
	/// </summary>
	public GameObject Create(BigInteger production, Transform parent, Vector3 worldPos, float duration, float distance)
	{
		var go = (GameObject)Instantiate(prefab);
		go.transform.SetParent(parent, false);
		go.transform.position = worldPos;
		go.GetComponentInChildren<UILabel>().text = string.Format("+{0}kcal", JapaneseNumberFormatter.FormatToJapaneseString(production, 1));
		// The target is computed from localPosition after the world position is set, so the rise
		// starts where the label was placed.
		TweenPosition.Begin(go, duration, go.transform.localPosition + Vector3.up * distance);
		Destroy(go, duration);
		return go;
	}
}
