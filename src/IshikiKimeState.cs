/*
 * Pose shown while the speech bubble is open. It loads the level's kime sprite, shifts the sprite
 * 40 units right while active and rotates the sunshine sprite continuously.
 */
using System.Collections.Generic;
using UnityEngine;

public class IshikiKimeState : MonoBehaviour, IState
{
	public SpriteAnimator animator;
	public UISprite sunshine;
	public Hero hero;

	private int _heroLevel;

	public void OnEnter(Dictionary<string, object> parameters)
	{
		_heroLevel = HeroLevel.GetCurrentHeroLevel(Services.main.GetService<Upgrades>()).level;
		animator.sprite.atlas = (UIAtlas)Resources.Load(string.Format("Hero Atlases/hero{0}/hero{0}", _heroLevel), typeof(UIAtlas));
		animator.clip = CreateKimeClip();
		animator.sprite.transform.localPosition = new Vector3(40f, 0f, 0f);
	}

	public void OnExit()
	{
		// Undoes the 40-unit offset applied in OnEnter.
		animator.sprite.transform.localPosition = Vector3.zero;
	}

	private void Update()
	{
		// The angle comes from Time.time rather than accumulating, so it turns 25.13 degrees per
		// second, e.g. about 251 degrees after 10 s.
		sunshine.transform.localRotation = Quaternion.Euler(0f, 0f, 25.132742f * Time.time);
	}

	private SpriteAnimationClip CreateKimeClip()
	{
		return new SpriteAnimationClip(
			new SpriteAnimationFrame[] {
				new SpriteAnimationFrame(
					string.Format("hero{0}_kime1", _heroLevel),
					1000
				)
			},
			true
		);
	}
}
