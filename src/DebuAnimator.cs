/*
 * Plays a per-person eating animation on a SpriteAnimator and pulses the object's height in step
 * with it. Setting people picks a clip shared by everyone with that id and jumps to a random point
 * in it. Update then reads the animator's current frame index each frame to choose a slightly
 * taller or shorter scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebuAnimator : MonoBehaviour
{
    /// <summary>
    /// Clips are cached per people id through weak references, so animators with the same id share
    /// one clip while any of them holds it, and a collected entry is rebuilt on the next lookup.
    /// </summary>
    private static Dictionary<string, System.WeakReference> _sharedClips = new Dictionary<string, System.WeakReference>();

    private People _people;
    private Transform _cachedTransform;

    // Unity
    public SpriteAnimator animator;

    public People people
    {
        get { return _people; }
        set
        {
            _people = value;
            // The value must be non-null and animator must be assigned, since the id is read
            // straight away.
            animator.clip = GetEatClip(_people.id);
            // 全員が同じタイミングで動かないようにずらす
            animator.elapsed = Random.Range(0, 1000);
        }
    }

    // 同じ人のクリップは使い回す
    private static SpriteAnimationClip GetEatClip(string peopleID)
    {
        System.WeakReference reference;
        if (_sharedClips.TryGetValue(peopleID, out reference) && reference.IsAlive)
        {
            return (SpriteAnimationClip)reference.Target;
        }
        var clip = CreateEatClip(peopleID);
        _sharedClips[peopleID] = new System.WeakReference(clip);
        return clip;
    }

    private static SpriteAnimationClip CreateEatClip(string peopleID)
    {
        // Ten frames of 200 each: sprites 1 to 4, then 3 and 4 four more times, named like
        // id_eat_3.
        var spriteNumbers = new[] { 1, 2, 3, 4, 3, 4, 3, 4, 3, 4 };
        var frames = new SpriteAnimationFrame[spriteNumbers.Length];
        for (var i = 0; i < spriteNumbers.Length; i++)
        {
            var spriteName = string.Format("{0}_eat_{1}", peopleID, spriteNumbers[i]);
            frames[i] = new SpriteAnimationFrame(spriteName, 200);
        }
        return new SpriteAnimationClip(frames, false);
    }

    void Awake()
    {
        _cachedTransform = transform;
    }

    void Update()
    {
        // 食べるたびに少し伸び縮み
        if (animator.frameIndex % 2 == 1)
        {
            _cachedTransform.localScale = new Vector3(1, 1.02f, 1);
        }
        else
        {
            _cachedTransform.localScale = new Vector3(1, 0.98f, 1);
        }
    }
}
