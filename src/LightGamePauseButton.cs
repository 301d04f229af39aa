/// <summary>
/// On release, forwards a pause request to the shared LightGameUIController.
/// </summary>
public class LightGamePauseButton : NGUIButtonListener
{
    protected override void OnButtonReleased()
    {
        LightGameUIController.SharedInstance.PauseGame();
    }
}
