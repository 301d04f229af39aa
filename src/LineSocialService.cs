/*
 * Shares text by opening a LINE message URL with the text escaped. It reports success at once,
 * because the launch returns no result.
 */
using UnityEngine;
using System;

public class LineSocialService : ISocialService
{
	const string URL_BASE = "http://line.me/R/msg/text/?";

	public void PostText(string text, Action<bool> callback)
	{
		Application.OpenURL(URL_BASE + WWW.EscapeURL(text));
		callback(true);
	}
}
