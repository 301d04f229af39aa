/*
 * Places a block of icon ads on screen through the shared AdfurikunUtility. On the first Start for
 * a given icon ID, it builds a pixel frame from the icon counts, the fixed point size and the
 * device ratio, and the subclass positions that frame. The frame is then registered, and the
 * returned index is stored in a static map keyed by ID. Later components with the same ID reuse
 * that index, and OnEnable/OnDisable show or hide it. The platform decides which serialized ID is
 * used, and the editor gets none.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityUtility;

public abstract class AdfurikunIconBase : MonoBehaviour
{
	protected const float ICON_WIDTH_IN_POINT = 80.0F;
	protected const float ICON_HEIGHT_IN_POINT = 73.0F;

	[SerializeField]
	protected int iconCountX = 1;
	[SerializeField]
	protected int iconCountY = 1;
	[SerializeField]
	private string adfurikunIconIDiOS;
	[SerializeField]
	private string adfurikunIconIDAndroid;
	[SerializeField]
	private bool showAutomatically = true;

	private int index;
	private bool isInit;

	/// <summary>
	/// Shared by every instance across scenes. A second component with an ID that is already here
	/// reuses the first frame, so its own counts and position are never applied.
	/// </summary>
	private static Dictionary<string, int> idToIndex = new Dictionary<string, int>();

	private string AdfurikunIconID
	{
		get{
			if (Application.isEditor) {
				return null;
			}
			if(Application.platform == RuntimePlatform.Android) {
				return this.adfurikunIconIDAndroid;
			}
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				return this.adfurikunIconIDiOS;
			}
			return null;
		}
	}

	protected virtual Rect GetIconFrameSize(float pntToPxRatio)
	{
		return GetIconFrameSize(ICON_WIDTH_IN_POINT, ICON_HEIGHT_IN_POINT, pntToPxRatio);
	}

	protected virtual Rect GetIconFrameSize(float widthPnt, float heightPnt, float pntToPxRatio)
	{
		Rect r = new Rect();
		// Example: with iconCountX 3, iconCountY 1 and ratio 2, the width is 3*80*2 = 480 and the
		// height is 1*73*2 = 146. The x and y stay 0 for the subclass to set.
		r.width = iconCountX * widthPnt * pntToPxRatio;
		r.height = iconCountY * heightPnt * pntToPxRatio;
		return r;
	}

	protected abstract Rect GetIconRectInPixels(Rect iconFrame);

	public void Show()
	{
		AdfurikunUtility.SharedInstance.showCustomSizeAd(index);
	}

	public void Hide()
	{
		AdfurikunUtility.SharedInstance.hideCustomSizeAd(index);
	}

	private void Start()
	{
		// In the editor, or without an icon ID, isInit stays false, so OnEnable and OnDisable never
		// reach the ad API.
		if (Application.isEditor) {
			return;
		}
		if (string.IsNullOrEmpty(AdfurikunIconID)) {
			Destroy(this.gameObject);
			return;
		}
		isInit = true;

		if (idToIndex.ContainsKey(AdfurikunIconID)) {
			this.index = idToIndex[AdfurikunIconID];
			// Only the reuse path shows explicitly. A new frame gets showAutomatically as its
			// initial visible flag instead.
			if (this.showAutomatically) { Show(); }
		} else {
			this.index = CreateIconAdFrame();
			idToIndex.Add(AdfurikunIconID, index);
		}
	}

	private void OnEnable()
	{
		// On the first enable, Unity runs OnEnable before Start, so isInit is still false here.
		// The first show comes from Start.
		if (isInit && this.showAutomatically) { Show(); }
	}

	private void OnDisable()
	{
		if (isInit && this.showAutomatically) { Hide(); }
	}

	private int CreateIconAdFrame()
	{
		// Rejects zero or negative counts before any frame is sized. isInit is already true when
		// this throws.
		if (iconCountX < 1 || iconCountY < 1) {
			throw new ArgumentOutOfRangeException();
		}

		Rect r = GetIconRectInPixels(GetIconFrameSize(DeviceHelper.DevicePointToPixelRatio()));
		return AdfurikunUtility.SharedInstance.addCustomSizeAdWithPixels(AdfurikunIconID, r.x, r.y, r.width, r.height, AdfurikunBannerAd.AndroidTransition.NOTHING, this.showAutomatically);
	}
}
