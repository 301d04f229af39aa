/*
 * Singleton holding one instance each of the LINE, Twitter and Facebook services, all created in
 * Awake. The Twitter and Facebook constructors register SDK listeners and initialize at that
 * point. The properties return null until Awake has run.
 */
using UnityEngine;
using UnityUtility;

public class SocialServices : SingletonMonoBehaviour<SocialServices>
{
	ISocialServiceWithImageSupport facebook;
	ISocialServiceWithImageSupport twitter;
	ISocialService line;

	public ISocialServiceWithImageSupport Facebook { get { return facebook; } }
	public ISocialServiceWithImageSupport Twitter { get { return twitter; } }
	public ISocialService Line { get { return line; } }

	void Awake()
	{
		line = new LineSocialService();
		twitter = new TwitterSocialServiceAndroid();
		facebook = new FacebookSocialServiceAndroid();
	}
}
