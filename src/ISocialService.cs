using System;

/// <summary>
/// A service that posts text for the player; callback gets whether the post succeeded.
/// </summary>
public interface ISocialService
{
	void PostText(string text, Action<bool> callback);
}
