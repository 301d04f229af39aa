/*
 * Requests the wall ad by handing its own GameObject to AdfurikunUtility. The utility's
 * SendMessage callbacks reach the two private handlers by name, and those handlers raise the
 * public events.
 */
using UnityEngine;
using UnityUtility;

public class AdfurikunWall : MonoBehaviour
{
	public event System.Action OnAdfurikunWallAdClose;
	public event System.Action OnAdfurikunWallAdNotDisplayed;

	[SerializeField]
	private bool showOnEnable;

	private void OnEnable()
	{
		if (this.showOnEnable) { ShowAdfurikunWallAd(); }
	}

	public void ShowAdfurikunWallAd()
	{
		AdfurikunUtility.SharedInstance.showWallAd(this.gameObject);
	}

	/// <summary>
	/// Called by name via SendMessage, so renaming this breaks the callback.
	/// </summary>
	private void AdfurikunWallAdClose()
	{
		OnAdfurikunWallAdClose.SafeInvoke();
	}

	private void AdfurikunWallAdNotDisplayed()
	{
		OnAdfurikunWallAdNotDisplayed.SafeInvoke();
	}
}
