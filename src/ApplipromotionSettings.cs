using UnityEngine;
using UnityUtility;

public class ApplipromotionSettings : SingletonScriptableObject<ApplipromotionSettings>
{
	[SerializeField]
	private bool debug;
	[SerializeField]
	private string iosAppKey = string.Empty;
	[SerializeField]
	private string androidAppKey = string.Empty;
	[SerializeField]
	private bool conversion = true;

	public bool IsValid
	{
		get {
			// Valid only when AppKey is neither null nor empty.
			return !string.IsNullOrEmpty(AppKey);
		}
	}

	/// <summary>
	/// Gets the app key.
	/// </summary>
	/// <value>The app key.</value>
	public string AppKey
	{
		get {
			return androidAppKey;
		}
	}

	/// <summary>
	/// Gets the debug.
	/// </summary>
	/// <value>The debug.</value>
	public string Debug
	{
		get {
			// bool.ToString gives "True" or "False", lowercased here to "true" or "false".
			return debug.ToString().ToLower();
		}
	}

	/// <summary>
	/// Gets the conversion.
	/// </summary>
	/// <value>The conversion.</value>
	public string Conversion
	{
		get {
			// Exposed as the strings "YES" or "NO" rather than a bool.
			return conversion ? "YES" : "NO";
		}
	}
}
