/*
 * Tutorial step that asks the player to tap the hero 15 times. It snapshots the eating count on
 * entry and shows the hero's prompt and arrow on Home. Once 15 more meals are counted it shows
 * praise, then moves to BuyCustomers after that bubble closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityUtility;

public class TutorialTapHeroState : MonoBehaviour, IState
{
    // Unity
    public StateManager tutorial;
    public StateManager views;

    private Hero _hero;
    private int _startEatingCount;
    private bool _tapCompleted;

    public void OnEnter(Dictionary<string, object> parameters)
    {
        Services.main.GetService<TutorialData>().state = "TapHero";
        // This baseline makes only taps during this step count; e.g. entering at 40 completes at
        // 55.
        _startEatingCount = Services.main.GetService<StatsData>().eatingCount;
        if (views.currentStateName == "Home")
        {
            OnHome();
        }
        else
        {
            // OnHome finds the Hero-tagged object, which Update's second phase relies on through
            // _hero.
            views.ChangeState("Home", null, OnHome);
        }
    }

    public void OnExit()
    {
        _hero = null;
        _startEatingCount = 0;
        // These are reset so re-entering begins a fresh count.
        _tapCompleted = false;
    }

    void Update()
    {
        if (_tapCompleted == false)
        {
            // 15回以上食べたら完了
            var tapped = Services.main.GetService<StatsData>().eatingCount - _startEatingCount;
            if (tapped >= 15)
            {
                Services.main.GetService<TutorialArrow>().Hide();
                _hero.ShowSerifu("よし、カロリーが増えたな！", false);
                _tapCompleted = true;
            }
        }
        else
        {
            // 吹き出しが閉じられたら購入のチュートリアルへ移行
            if (_hero.fukidashi.gameObject.activeInHierarchy == false)
            {
                tutorial.ChangeState("BuyCustomers");
            }
        }
    }

    void OnHome()
    {
        // 主人公
        _hero = GameObject.FindWithTag("Hero").GetComponent<Hero>();
        _hero.ShowSerifu("俺をタップするとカロリーが増えるぞ！" + "\n"
                + "まずは15回タップしてみるんだ！", false, false);
        Services.main.GetService<TutorialArrow>().ShowWithSnap("HeroTutorialArrowLocator");
    }
}
