/*
 * One stack of plate sprites, capped at 50 per stack. Each plate sits 10 units above the last with
 * a random horizontal jitter of ±8 and one higher draw depth. Clear fades every plate out and
 * destroys it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlateStack : MonoBehaviour
{
	private const int maxCount = 50;

	public GameObject platePrefab;
	public int baseDepth;
	
	private int _count;
	private Vector3? _lastPlatePos;
	private List<GameObject> _plates = new List<GameObject>();

	public int plateCount { get { return _plates.Count; } }

	public void AddPlate()
	{
		// Once 50 plates are stacked, further plates are dropped until Clear resets the count.
		if (_count >= maxCount)
			return;
		
		var go = (GameObject)Instantiate(platePrefab);
		go.transform.SetParent(transform, false);
		
		if (_plates.Count >= 1) {
			// _lastPlatePos is set whenever a plate is added, so it has a value here.
			go.transform.localPosition = new Vector3(Random.Range(-8f, 8f), _lastPlatePos.Value.y + 10f, 0f);
			go.GetComponent<UISprite>().depth = _plates.Last().GetComponent<UISprite>().depth + 1;
		}
		else {
			go.transform.localPosition = new Vector3(0f, 0f, 0f);
			go.GetComponent<UISprite>().depth = baseDepth;
		}
		
		_plates.Add(go);
		_lastPlatePos = go.transform.localPosition;
		_count++;
	}
	
	public void Clear()
	{
		_count = 0;
		_lastPlatePos = null;
		
		foreach (var go in _plates) {
			// Each plate waits 0.8 s, fades over 0.2 s and is destroyed at 1.0 s. The list is
			// emptied at once, so plateCount reads 0 immediately.
			var tween = TweenAlpha.Begin(go, 0.2f, 0f);
			tween.delay = 0.8f;
			Destroy(go, tween.delay + tween.duration);
		}
		
		_plates.Clear();
	}
}
