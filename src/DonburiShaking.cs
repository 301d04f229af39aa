/*
 * Rocks the object by up to 5 degrees either way along a sine of the count-up timer; at speed 180
 * one full swing takes 2 seconds.
 */
using UnityEngine;
using UnityUtility;

public class DonburiShaking : MonoBehaviour
{
    private Transform _cachedTransform;
    private CountUpTimer _timer = new CountUpTimer();

    public float speed = 180;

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
        _cachedTransform.localRotation = Quaternion.Euler(0, 0, Mathf.Sin(speed * Mathf.Deg2Rad * _timer.elapsed) * 5);
    }
}
