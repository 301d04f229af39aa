/*
 * A bowl that plays a one-shot exit when clicked. It stops shaking, resets its tilt and starts
 * pulsing, then one second later plays its tweens, bursts particles upward and schedules a run of
 * falling foods.
 */
using UnityEngine;
using UnityUtility;

public class Donburi : MonoBehaviour
{
    private Scheduler _sched;
    private bool _disappearing;

    // Unity
    public GameObject circlePrefab;
    public UITweener[] tweens;
    public DonburiShaking shaking;
    public DonburiHeartbeat heartbeat;
    public RainingFoods rainingFoods;

    void Awake()
    {
        _sched = gameObject.AddComponent<Scheduler>();
    }

    void OnClick()
    {
        // _disappearing is not cleared in this class, so only the first click does anything.
        if(_disappearing)
        {
            return;
        }
        _disappearing = true;
        shaking.enabled = false;
        transform.localRotation = Quaternion.identity;
        heartbeat.enabled = true;
        // お椀からパーティクルを飛ばしながら消えます
        Invoke("Disappear", 1);
    }

    void Disappear()
    {
        heartbeat.enabled = false;
        // 残っているゲージを消します
        foreach (var tween in tweens)
        {
            tween.PlayForward();
        }
        // パーティクルを撒き散らします
        const int numCircles = 60;
        for(var i = 0; i < numCircles; i++)
        {
            // The int overload gives whole degrees from 60 to 119, which fans the particles
            // upward.
            var angle = Random.Range(60, 120) * Mathf.Deg2Rad;
            var circle = (GameObject)Instantiate(circlePrefab);
            circle.transform.SetParent(transform.parent, false);
            circle.transform.localPosition = transform.localPosition + Vector3.up * 50;
            // Each circle travels 2000 units in one second, starting after a delay of 0.2 to 0.8
            // seconds.
            var moveTween = TweenPosition.Begin(circle, 1, circle.transform.localPosition
                + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * 2000);
            moveTween.delay = 0.2f + Random.Range(0.0f, 0.6f);
            var scale = Random.Range(0.2f, 2);
            circle.transform.localScale = new Vector3(0, 0, 1);
            // The circle grows from zero to a random size between 0.2 and 2, half as wide as tall,
            // using the same delay as its move.
            var scaleTween = TweenScale.Begin(circle, 0.2f, new Vector3(scale*0.5f, scale, 1));
            scaleTween.delay = moveTween.delay;
        }

        const int numFoods = 80;
        for (var i = 0; i < numFoods; i++)
        {
            // 80 drops spaced 0.0175 s apart: the first comes 1.5 s after Disappear and the last
            // at 1.5 + 79 × 0.0175 ≈ 2.88 s.
            _sched.EnterWithDelay(1.5f + (0.07f / 4) * i, () => {
                rainingFoods.DropFood(null, 400);
            });
        }
    }
}
