/// <summary>
/// Supplies the shared Line service to SNSButton's posting on release.
/// </summary>
public class LineButton : SNSButton
{
	protected override ISocialService GetSocialService()
	{
		return SocialServices.SharedInstance.Line;
	}
}
