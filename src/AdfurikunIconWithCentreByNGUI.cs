using UnityEngine;

public class AdfurikunIconWithCentreByNGUI : AdfurikunIconBase
{
	/// <summary>
	/// Gets the icon center in pixels.
	/// </summary>
	/// <returns>The icon rect in pixels.</returns>
	/// <param name="iconFrame">Icon frame.</param>
	protected override Rect GetIconRectInPixels(Rect iconFrame)
	{
		Camera camera = NGUITools.FindCameraForLayer(gameObject.layer);
		// With no camera the frame keeps x and y at 0, the top-left corner.
		if (camera == null) {
			LogCameraWarning();
			return iconFrame;
		}
		Rect r = iconFrame;
		Vector3 screenPoint = camera.WorldToScreenPoint(transform.position);
		// Unity screen points start at the bottom-left; the ad frame uses a top-left origin, so y
		// is flipped.
		Vector2 centerInPixels = new Vector2(screenPoint.x, Screen.height - screenPoint.y);
		r.center = centerInPixels;
		return r;
	}


	private void LogCameraWarning()
	{
		if (Debug.isDebugBuild) {
			Debug.LogError("No camera for AdfurikunIconWithCentreByNGUI", this);
		}
	}
}
