/*
 * Stretches the object vertically in beats driven by a count-up timer started in Start.
 */
using UnityEngine;
using UnityUtility;

public class DonburiHeartbeat : MonoBehaviour
{
    private Transform _cachedTransform;
    private CountUpTimer _timer = new CountUpTimer();

    public float speed = 180;
    public float minScale = 1;
    public float maxScale = 2;

    void Awake()
    {
        _cachedTransform = transform;
    }

    void OnEable()
    {
        _timer.Restart();
    }

    void Start()
    {
        _timer.Start();
    }

    void Update()
    {
        // 縦方向にだけ脈打つように伸縮
        var wave = Mathf.Max(0, Mathf.Sin(speed * Mathf.Deg2Rad * _timer.elapsed));
        // The sine is clamped at zero, so at speed 180 there is one second of swelling toward
        // maxScale, then one second resting at minScale.
        var scaleY = minScale + wave * (maxScale - minScale);
        _cachedTransform.localScale = new Vector3(1, scaleY, 1);
    }
}
