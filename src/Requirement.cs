/// <summary>
/// Base for unlock conditions checked against shared Services; subclasses without a description
/// show a placeholder.
/// </summary>
public abstract class Requirement
{
	public virtual string GetDescription(Services services)
	{
		return "--";
	}
	
	public abstract bool IsUnlocked(Services services);
}
