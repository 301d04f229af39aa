/*
 * Sets the application's target frame rate on Awake, 30 by default.
 */
using UnityEngine;

namespace UnityUtility
{
	public class FrameRateController : MonoBehaviour
	{
		[SerializeField]
		int frameRate = 30;

		void Awake()
		{
			Application.targetFrameRate = frameRate;
		}
	}
}
