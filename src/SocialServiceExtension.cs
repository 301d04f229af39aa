/*
 * Treats a social service as available exactly when the reference is non-null.
 */
using UnityEngine;

public static class SocialServiceExtension
{
	public static bool IsImplemented(this ISocialService service)
	{
		return service != null;
	}
}
