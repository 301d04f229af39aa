/// <summary>
/// Supplies the shared Facebook service to SNSButton's posting on release.
/// </summary>
public class FacebookButton : SNSButton
{
	protected override ISocialService GetSocialService()
	{
		return SocialServices.SharedInstance.Facebook;
	}
}
