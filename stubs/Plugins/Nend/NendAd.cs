// Stand-in for the nend ad plug-in's components (NendAd, NendAdBanner, NendAdIcon): they keep and log their visibility.
using UnityEngine;

public class NendAd : MonoBehaviour
{
	public bool IsVisible { get; private set; }

	public void Show() { SetVisible(true); }
	public void Hide() { SetVisible(false); }

	void SetVisible(bool visible)
	{
		if (IsVisible == visible)
			return;
		IsVisible = visible;
		Debug.Log(GetType().Name + " " + name + (visible ? " shown" : " hidden"));
	}
}

public class NendAdBanner : NendAd
{
}

public class NendAdIcon : NendAd
{
}
