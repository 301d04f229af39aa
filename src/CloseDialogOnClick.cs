/*
 * Closes the current dialog on a click message, but only while this component is enabled.
 */
using UnityEngine;

public class CloseDialogOnClick : MonoBehaviour
{
    private void OnClick()
    {
        if (enabled)
        {
            DialogUtils.CloseDialog();
        }
    }
}
