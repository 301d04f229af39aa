/*
 * Eating pose of the hero. On entry it loads the current hero level's atlas and a looping
 * two-frame eat clip. Each frame, it squashes the hero vertically on every frame except eat1.
 */
using System.Collections.Generic;
using UnityEngine;

public class IshikiEatState : MonoBehaviour, IState
{
	public SpriteAnimator animator;
	public Hero hero;

	private int _heroLevel;
	private Vector3 _originalScale;

	public void OnEnter(Dictionary<string, object> parameters)
	{
		// Stored on entry so that Update and OnExit can restore the scale.
		_originalScale = hero.transform.localScale;
		_heroLevel = HeroLevel.GetCurrentHeroLevel(Services.main.GetService<Upgrades>()).level;
		// The atlas path repeats the level, e.g. level 3 loads "Hero Atlases/hero3/hero3".
		animator.sprite.atlas = (UIAtlas)Resources.Load(string.Format("Hero Atlases/hero{0}/hero{0}", _heroLevel), typeof(UIAtlas));
		animator.clip = CreateEatClip();
	}

	public void OnExit()
	{
		hero.transform.localScale = _originalScale;
	}

	private void Update()
	{
		if (animator.sprite.spriteName.EndsWith("eat1"))
			hero.transform.localScale = _originalScale;
		else
			hero.transform.localScale = Vector3.Scale(_originalScale, new Vector3(1f, 0.9f, 1f));
	}

	private SpriteAnimationClip CreateEatClip()
	{
		return new SpriteAnimationClip(
			new SpriteAnimationFrame[] {
				new SpriteAnimationFrame(
					string.Format("hero{0}_eat1", _heroLevel),
					100
				),
				new SpriteAnimationFrame(
					string.Format("hero{0}_eat2", _heroLevel),
					100
				)
			},
			true
		);
	}
}
