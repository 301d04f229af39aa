/*
 * Opens and closes dialogs by tag. An opened dialog is parented under the DialogPanel object, and
 * the blocker behind it takes touches until CloseDialog destroys a Dialog-tagged object and turns
 * the blocker off.
 */
using UnityEngine;

public static class DialogUtils
{
    public static GameObject OpenDialog(GameObject dialogPrefab)
    {
        // ダイアログとしてタグ付けされていなければ開かない
        if (dialogPrefab.tag != "Dialog")
        {
            Debug.LogError(string.Format("Dialog `{0}' can't be open because its tag is not \"Dialog\".", dialogPrefab.name));
            return null;
        }
        var panel = GameObject.FindWithTag("DialogPanel");
        var dialog = (GameObject)Object.Instantiate(dialogPrefab);
        // Passing false keeps the prefab's local layout relative to the panel.
        dialog.transform.SetParent(panel.transform, false);
        // 背後へのタッチを遮る
        GameObject.FindWithTag("TouchBlockerBehindDialog").collider.enabled = true;
        return dialog;
    }

    public static void CloseDialog()
    {
        var dialog = GameObject.FindWithTag("Dialog");
        if (dialog)
        {
            Object.Destroy(dialog);
        }
        GameObject.FindWithTag("TouchBlockerBehindDialog").collider.enabled = false;
    }
}
