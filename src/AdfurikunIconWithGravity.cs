/*
 * Aligns the base-sized icon frame to one of nine screen anchors (corners, edge midpoints or
 * centre) and keeps its width and height unchanged.
 */
using UnityEngine;

public class AdfurikunIconWithGravity : AdfurikunIconBase
{
	/// <summary>
	/// Horizontal choices use the low three bits and vertical choices the next three. Each Position
	/// value joins one of each.
	/// </summary>
	private enum Gravity
	{
		NONE = 0,
		HORIZONTAL_MASK = 0x0007,
		LEFT = 0x0003, // 指定領域内の左端へ寄せる
		CENTER_HORIZONTAL = 0x0001, // 指定領域内の中央へ寄せる
		RIGHT = 0x0005, // 指定領域内の右端へ寄せる

		VERTICAL_MASK = 0x0070,
		TOP = 0x0030, // 指定領域内の上端へ寄せる
		CENTER_VERTICAL = 0x0010, // 指定領域内の中央へ寄せる
		BOTTOM = 0x0050, // 指定領域内の下端へ寄せる
	}

	public enum Position
	{
		BottomLeft = Gravity.BOTTOM | Gravity.LEFT,
		Left = Gravity.CENTER_VERTICAL | Gravity.LEFT,
		TopLeft = Gravity.TOP | Gravity.LEFT,
		Top = Gravity.TOP | Gravity.CENTER_HORIZONTAL,
		TopRight = Gravity.TOP | Gravity.RIGHT,
		Right = Gravity.CENTER_VERTICAL | Gravity.RIGHT,
		BottomRight = Gravity.BOTTOM | Gravity.RIGHT,
		Bottom = Gravity.BOTTOM | Gravity.CENTER_HORIZONTAL,
		Center = Gravity.CENTER_VERTICAL | Gravity.CENTER_HORIZONTAL
	}


	[SerializeField]
	private Position position = Position.Center;

	protected override Rect GetIconRectInPixels(Rect iconFrame)
	{
		LogRect(iconFrame);
		Rect r = iconFrame;
		LogRect(r);
		Debug.Log("" + Screen.width + "" + Screen.height);
		// Each Position matches exactly one of the three x branches and one of the three y
		// branches, which are tested by value rather than by mask.
		if (position == Position.Left || position == Position.TopLeft || position == Position.BottomLeft) {
			r.x = 0.0F;
		}
		if (position == Position.Right || position == Position.TopRight || position == Position.BottomRight) {
			r.x = Screen.width - r.width;
		}
		if (position == Position.Top || position == Position.Center || position == Position.Bottom) {
			// Example: a 1080-wide screen with a 480-wide frame gives x = 540 - 240 = 300 for Top,
			// Center and Bottom. TopRight would give x = 600.
			r.x = Screen.width / 2.0F - r.width / 2.0F;
		}
		if (position == Position.Top || position == Position.TopLeft || position == Position.TopRight) {
			// Top anchors at y = 0, so y here counts down from the top of the screen.
			r.y = 0.0F;
		}
		if (position == Position.Bottom || position == Position.BottomLeft || position == Position.BottomRight) {
			r.y = Screen.height - r.height;
		}
		if (position == Position.Left || position == Position.Center || position == Position.Right) {
			r.y = Screen.height / 2.0F - r.height / 2.0F;
		}
		LogRect(r);
		return r;
	}

	private void LogRect(Rect r)
	{
		Debug.Log("DEBUG!!!!!! x:" + r.x + " y:" + r.y + " width:" + r.width + " height:" + r.height);
	}
}
