// Stand-in for the Windows Store ad plug-in (UnityWindowsPlugin.MicrosoftAd): show, hide and destroy log; off a Windows Store player showing reports an error.
using System;
using UnityEngine;

namespace UnityWindowsPlugin
{
	public class MicrosoftAd
	{
		public enum AdPosition
		{
			Top,
			Bottom
		}

		public event Action<string> ErrorOccoured;

		readonly string unitId;

		public MicrosoftAd(string applicationId, string unitId, int width, int height, AdPosition position)
		{
			this.unitId = unitId;
			Debug.Log(string.Format("MicrosoftAd: {0}/{1} {2}x{3} at {4}", applicationId, unitId, width, height, position));
		}

		public void Show()
		{
			Debug.Log("MicrosoftAd: show " + unitId);
			var platform = Application.platform.ToString();
			if (!platform.StartsWith("WSA") && !platform.StartsWith("Metro") && ErrorOccoured != null)
				ErrorOccoured("MicrosoftAd: ads are served on Windows Store players only, not on " + platform);
		}

		public void Hide() { Debug.Log("MicrosoftAd: hide " + unitId); }
		public void Destroy() { Debug.Log("MicrosoftAd: destroy " + unitId); }
	}
}
