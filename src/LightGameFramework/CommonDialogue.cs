/*
 * Shows a native message box through AndroidNative.showMessage, either with text already localised
 * or with three keys that Localization.Get first turns into title, message and button text.
 */
namespace LightGameFramework
{
    public static class CommonDialogue
    {
        public static void ShowPreLocalisedMessage(string localisedTitle, string localisedMessage, string localisedButton)
        {
            AndroidNative.showMessage(
                localisedTitle,
                localisedMessage,
                localisedButton
            );
        }

        public static void ShowMessageWithKey(string titleKey, string messageKey, string buttonKey)
        {
            ShowPreLocalisedMessage(
                Localization.Get(titleKey),
                Localization.Get(messageKey),
                Localization.Get(buttonKey)
            );
        }
    }
}
