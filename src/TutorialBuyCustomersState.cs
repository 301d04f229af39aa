/*
 * Tutorial step that asks the player to buy their first person. It records its name in
 * TutorialData and makes sure Home is shown. Each frame it then points the arrow at the right buy
 * button until a gyaru is owned. After that it hides the arrow and moves to Complete once the
 * hero's speech bubble has been closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityUtility;

public class TutorialBuyCustomersState : MonoBehaviour, IState
{
    // Unity
    public StateManager tutorial;
    public StateManager views;

    private Hero _hero;
    private RoomListUI _roomListUI;
    private bool _buyCompleted;

    public void OnEnter(Dictionary<string, object> parameters)
    {
        Services.main.GetService<TutorialData>().state = "BuyCustomers";
        // If Home is already showing, set up at once; otherwise OnHome is handed to the view
        // change.
        if (views.currentStateName == "Home")
        {
            OnHome();
        }
        else
        {
            views.ChangeState("Home", null, OnHome);
        }
    }

    public void OnExit()
    {
        _hero = null;
        _roomListUI = null;
        // These fields are cleared so a later entry starts over.
        _buyCompleted = false;
    }

    void Update()
    {
        // [意識の高いデブの購入を完了]
        if(_buyCompleted == false)
        {
            // チュートリアル矢印を購入ボタンの上に表示
            var arrow = Services.main.GetService<TutorialArrow>();
            var dialog = GameObject.FindWithTag("Dialog");
            // An open people dialog takes priority, with the arrow on its buy button; otherwise
            // the arrow goes on the first room's add button.
            if (dialog && dialog.GetComponent<PeopleDialog>())
            {
                arrow.ShowWithSnap(dialog.GetComponent<PeopleDialog>().buyButton.transform);
            }
            else if (_roomListUI.rooms != null)
            {
                arrow.ShowWithSnap(_roomListUI.rooms[0].addButton.transform);
            }
            // 意識の高いギャルをひとり以上買ったときに発火
            if (Services.main.GetService<PeoplesData>().GetPeople("gyaru").count >= 1)
            {
                // 主人公のセリフを表示
                _hero.ShowSerifu("これで、自動的にカロリーが生産されるようになったぞ。\n"
                    + "この調子でカロリーを増やして、俺と一緒に豊かな世界を目指そう！", false);
                // Latched after the gyaru check so the speech is shown once; from the next frame
                // the else branch runs.
                _buyCompleted = true;
            }
        }
        else
        {
            // チュートリアル完了へ移行
            var arrow = Services.main.GetService<TutorialArrow>();
            arrow.Hide();
            // The bubble counts as closed once its object is inactive in the hierarchy.
            if (_hero.fukidashi.gameObject.activeInHierarchy == false)
            {
                tutorial.ChangeState("Complete");
            }
        }
    }

    void OnHome()
    {
        // 主人公
        _hero = GameObject.FindWithTag("Hero").GetComponent<Hero>();
        _hero.ShowSerifu("次は意識の高いデブを増やしてみよう。" + "\n"
                + "「＋」ボタンをタップしてみてくれ。", false, false);
        _roomListUI = GameObject.FindWithTag("RoomListUI").GetComponent<RoomListUI>();
    }
}
