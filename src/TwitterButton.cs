/// <summary>
/// Supplies the shared Twitter service to SNSButton's posting on release.
/// </summary>
public class TwitterButton : SNSButton
{
	protected override ISocialService GetSocialService()
	{
		return SocialServices.SharedInstance.Twitter;
	}
}
