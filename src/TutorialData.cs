using UnityEngine;

public class TutorialData : MonoBehaviour, IData {
	public JSONFile _json;
	private bool _changed;

	public JSONFile json { get { return _json; } }

	public bool changed{ get { return _changed; } }

	/// <summary>
	/// Any state other than "Complete", including the "Story" default used when the key is missing,
	/// counts as still in the tutorial.
	/// </summary>
	public bool isInTutorial { get { return state != "Complete"; } }
	public string state {
		get { return _json.root.GetStringOrDefault("tutorial_state", "Story"); }
		// Setting the state sets the changed flag, so Autosave writes the file.
		set { _json.root.SetString("tutorial_state", value); _changed = true; }
	}

	public void MarkAsUnchanged(){
		_changed = false;
	}
}
