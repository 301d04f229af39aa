// Stand-in for the NGUI UI kit's widgets, panels, roots and helpers: components that hold their state.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	/// <summary>Sizes the widget to its art; no art is drawn here, so the size stays.</summary>
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value; } }
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] UIAtlas mReplacement;

	public Material spriteMaterial { get { return material; } set { material = value; } }
	public Texture texture { get { return material != null ? material.mainTexture : null; } }
	/// <summary>Another atlas that the sprites of this one are drawn from instead.</summary>
	public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value; } }
}

public class UIPanel : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }

public class UIRoot : MonoBehaviour
{
	/// <summary>The enabled roots, in the order they were enabled.</summary>
	public static List<UIRoot> list = new List<UIRoot>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
}

public static class NGUITools
{
	/// <summary>The first enabled camera that draws the layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (var cam in Camera.allCameras) {
			if ((cam.cullingMask & (1 << layer)) != 0) return cam;
		}
		return null;
	}
}
