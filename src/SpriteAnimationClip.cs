/// <summary>
/// Holds an ordered list of sprite frames for SpriteAnimator to loop through, plus whether the
/// sprite is resized to pixel-perfect size after each frame change.
/// </summary>
public class SpriteAnimationClip {
	
	SpriteAnimationFrame[] _frames;
	bool _pixelSnap;
	
	public SpriteAnimationClip(SpriteAnimationFrame[] frames, bool pixelSnap=false)
	{
		_frames = frames;
		_pixelSnap = pixelSnap;
	}
	
	public SpriteAnimationFrame[] frames
	{
		get
		{
			return _frames;
		}
	}
	
	public bool pixelSnap
	{
		get
		{
			return _pixelSnap;
		}
	}
}
