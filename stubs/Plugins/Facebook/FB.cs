// Stand-in for the Facebook SDK's Graph API call (FB.API, Facebook.HttpMethod, FBResult): each call is logged and answered without error.
using System;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}
}

public class FBResult
{
	public string Error { get; private set; }
}

public static class FB
{
	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, WWWForm formData = null)
	{
		Debug.Log("FB.API: " + method + " " + query);
		if (callback != null)
			callback(new FBResult());
	}
}
