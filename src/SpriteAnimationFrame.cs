/// <summary>
/// One animation step: the sprite name to show and how long it stays, in milliseconds as
/// SpriteAnimator counts elapsed time.
/// </summary>
public struct SpriteAnimationFrame
{
	public string spriteName;
	public int delay;
	
	public SpriteAnimationFrame(string spriteName, int delay)
	{
		this.spriteName = spriteName;
		this.delay = delay;
	}
}
