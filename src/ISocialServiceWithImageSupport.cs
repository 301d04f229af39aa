/*
 * Adds posting text together with a texture image to a text-posting social service.
 */
using System;
using UnityEngine;

public interface ISocialServiceWithImageSupport : ISocialService
{
	void PostTextWithImage(string text, Texture2D image, Action<bool> callback);
}
