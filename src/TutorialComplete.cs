/*
 * Final tutorial state: records Complete in TutorialData so later starts resume here, and returns
 * the views to Home.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityUtility;

public class TutorialComplete : MonoBehaviour, IState
{
    // Unity
    public StateManager views;

    public void OnEnter(Dictionary<string, object> parameters)
    {
        Services.main.GetService<TutorialData>().state = "Complete";
        views.ChangeState("Home");
    }

    public void OnExit()
    {
    }
}
