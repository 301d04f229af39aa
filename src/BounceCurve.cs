using UnityEngine;

/// <summary>
/// Goes from start to end over t in 0..1 in a number of hops straight up. The first hop is height
/// high, and each next one lower, down to last times height for the last hop; like a falling
/// body, a hop lasts in proportion to the square root of its height.
/// </summary>
public class BounceCurve
{
	Vector3 _start, _end;
	float[] _heights, _ends;

	public BounceCurve(Vector3 start, Vector3 end, float height, int bounces, float last)
	{
		_start = start;
		_end = end;
		_heights = new float[bounces];
		_ends = new float[bounces];
		float total = 0f;
		for (int i = 0; i < bounces; i++) {
			_heights[i] = height * (bounces > 1 ? Mathf.Pow(last, (float)i / (bounces - 1)) : 1f);
			total += Mathf.Sqrt(_heights[i]);
			_ends[i] = total;
		}
		for (int i = 0; i < bounces; i++)
			_ends[i] /= total;
	}

	public Vector3 Evaluate(float t)
	{
		t = Mathf.Clamp01(t);
		float begin = 0f;
		for (int i = 0; i < _ends.Length; i++) {
			if (t <= _ends[i] || i == _ends.Length - 1) {
				// A parabola over the hop: 0 at both ends, the hop's height in the middle.
				float u = (t - begin) / (_ends[i] - begin);
				return Vector3.Lerp(_start, _end, t) + Vector3.up * (_heights[i] * 4f * u * (1f - u));
			}
			begin = _ends[i];
		}
		return Vector3.Lerp(_start, _end, t);
	}
}
