/*
 * Moves section headers with a scroll view, pins each one at the top edge, and pushes it up once
 * the next header reaches the top. ApplyChanges records each header's offset from the scroll view
 * and must run again whenever headers is replaced. Each late frame restores those offsets before
 * clamping.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollableHeaders : MonoBehaviour
{
	public UIScrollView scrollView;
	public float headerHeight;
	public Transform[] headers;

	Dictionary<Transform, Vector3> _relativePositions;

	public void ApplyChanges ()
	{
		_relativePositions = new Dictionary<Transform, Vector3> ();
		foreach (var header in headers) {
			_relativePositions.Add (header, header.position - scrollView.transform.position);
		}
	}

	void Start ()
	{
		ApplyChanges ();
	}

	void LateUpdate ()
	{
		Transform lowerHeader = null;
		// Headers are walked from last to first, so lowerHeader is always the header just below the
		// current one.
		for (int i = headers.Length - 1; i >= 0; i--) {
			var header = headers [i];
			header.position = scrollView.transform.position + _relativePositions [header];
			if (lowerHeader != null && lowerHeader.localPosition.y >= -headerHeight) {
				header.localPosition = lowerHeader.localPosition + Vector3.up * headerHeight;
			} else if (header.localPosition.y > 0.0f) {
				Vector3 pos = header.localPosition;
				pos.y = 0.0f;
				header.localPosition = pos;
			}
			lowerHeader = header;
		}
	}
}
