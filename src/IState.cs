using System.Collections.Generic;

/// <summary>
/// A component on a StateManager's state object, told when its state is entered and left.
/// </summary>
public interface IState
{
	void OnEnter(Dictionary<string, object> parameters);
	void OnExit();
}
