/*
 * Snaps this transform to the scroll view's world position in LateUpdate, after the frame's
 * scrolling has moved it.
 */
using UnityEngine;

public class FollowScrollView : MonoBehaviour
{
    private Transform _cachedTransform;

    // Unity
    public UIScrollView scrollView;

    void Awake()
    {
        _cachedTransform = transform;
    }

    void LateUpdate()
    {
        _cachedTransform.position = scrollView.transform.position;
    }
}
