/*
 * At start, switches the linked state manager to its RightTop state.
 */
using UnityEngine;

public class CloseButtonSelector : MonoBehaviour
{
    // Unity
    public StateManager states;

    void Start()
    {
        // デフォルトで右上のCloseボタンを表示
        states.ChangeState("RightTop");
    }
}
