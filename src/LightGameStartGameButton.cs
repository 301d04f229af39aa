/// <summary>
/// On release, clears the UI and requests a new game via LightGameUIController.
/// </summary>
public class LightGameStartGameButton : NGUIButtonListener
{
    protected override void OnButtonReleased()
    {
        LightGameUIController.SharedInstance.StartNewGame();
    }
}
