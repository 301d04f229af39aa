/*
 * Loops a SpriteAnimationClip on a UISprite by counting elapsed milliseconds each frame and
 * advancing when the current frame's delay is used up.
 */
using UnityEngine;

public class SpriteAnimator : MonoBehaviour {
	
	
	UISprite _sprite;
	SpriteAnimationClip _clip;
	
	int _frameIndex;
	int _elapsed;
	bool _hasInited;
	
	public UISprite sprite 
	{
		get 
		{
			return _sprite;
		}
	}
	
	public SpriteAnimationClip clip 
	{
		get 
		{
			return _clip;
		}
		
		set 
		{
			_clip = value;
			// Assigning a clip restarts it from the first frame.
			Init ();
		}
	}
	
	public int elapsed 
	{
		get 
		{
			return _elapsed;
		}
		
		set 
		{
			_elapsed = value;
		}
	}
	
	public int frameIndex 
	{
		get 
		{
			return _frameIndex;
		}
	}
	
	void Awake() 
	{
		_sprite = GetComponent<UISprite>();
	}
	
	void Start()
	{
		// Retries setup when a clip was assigned before Awake found the sprite, since Init returns
		// early then.
		if (!_hasInited) 
		{
			Init();
		}
	}
	
	void LateUpdate()
	{
		if (_clip == null)
			return;
		
		_elapsed += Mathf.RoundToInt(Time.deltaTime * 1000);
		// Advances at most one frame per update and keeps the leftover: delay 100, elapsed 90 plus
		// 16 reaches 106, moves on and keeps 6.
		if (_elapsed >= _clip.frames[_frameIndex].delay) 
		{
			_elapsed -= _clip.frames[_frameIndex].delay;
			_frameIndex++;
			// Wraps to the first frame after the last.
			_frameIndex %= _clip.frames.Length;
			_sprite.spriteName = _clip.frames[_frameIndex].spriteName;
			if (_clip.pixelSnap)
			{
				_sprite.MakePixelPerfect();
			}
		}
	}
	
	void Init()
	{
		if (_sprite == null || _clip == null)
			return;
		
		// The clip needs at least one frame.
		_sprite.spriteName = _clip.frames[0].spriteName;
		_frameIndex = 0;
		_elapsed = 0;
		_hasInited = true;
		if (_clip.pixelSnap)
		{
			_sprite.MakePixelPerfect();
		}
	}
}
