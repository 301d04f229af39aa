/*
 * On entering, switches the Tutorial-tagged state manager to whichever state name TutorialData
 * last recorded, resuming the tutorial there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityUtility;

public class StartTutorial : MonoBehaviour, IState
{
    public void OnEnter(Dictionary<string, object> parameters)
    {
        var tutorial = GameObject.FindWithTag("Tutorial").GetComponent<StateManager>();
        tutorial.ChangeState(Services.main.GetService<TutorialData>().state);
    }

    public void OnExit()
    {
    }
}
