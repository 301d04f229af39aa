/// <summary>
/// Saved data kept in a JSONFile; Autosave saves the file while changed is set.
/// </summary>
public interface IData
{
	JSONFile json { get; }
	bool changed { get; }
	void MarkAsUnchanged();
}
