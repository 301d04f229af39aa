/*
 * On click, opens the dialog prefab and raises dialogShown with the new instance, so that
 * listeners such as UpgradeUI can set it up.
 */
using UnityEngine;
using System;

public class DialogShownEventArgs : EventArgs
{
	GameObject _dialog;

	public GameObject dialog {
		get {
			return this._dialog;
		}
	}

	public DialogShownEventArgs (GameObject dialog)
	{
		this._dialog = dialog;
	}
}

public class ShowDialogOnClick : MonoBehaviour
{
	public GameObject dialogPrefab;

	public event EventHandler<DialogShownEventArgs> dialogShown;

	protected virtual void OnDialogShown (DialogShownEventArgs e)
	{
		// Raising is skipped when no handler is attached.
		if (dialogShown != null) {
			dialogShown (this, e);
		}
	}

	void OnClick ()
	{
		GameObject dialogInstance = DialogUtils.OpenDialog (dialogPrefab);
		OnDialogShown (new DialogShownEventArgs (dialogInstance));
	}
}
