// Stand-in for the GoogleAnalyticsForApps script: each hit it would send is logged as its measurement-protocol query.
using System;
using UnityEngine;

/// <summary>
/// Builds each hit as an escaped measurement-protocol query under one random client id per
/// instance, and only logs it.
/// </summary>
public class GoogleAnalyticsForApps
{
	readonly string common;

	public GoogleAnalyticsForApps(string trackingId, string appName, string appVersion, MonoBehaviour owner)
	{
		common = string.Format("v=1&tid={0}&cid={1}&an={2}&av={3}", E(trackingId), Guid.NewGuid(), E(appName), E(appVersion));
	}

	public void TrackEvent(string category, string action, string label = "", int value = 0)
	{
		Send(string.Format("t=event&ec={0}&ea={1}&el={2}&ev={3}", E(category), E(action), E(label), value));
	}

	public void TrackAppview(string contentDescription)
	{
		Send("t=appview&cd=" + E(contentDescription));
	}

	void Send(string hit)
	{
		Debug.Log("GoogleAnalyticsForApps hit: " + common + "&" + hit);
	}

	static string E(string s) { return Uri.EscapeDataString(s ?? ""); }
}
