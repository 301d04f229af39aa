/// <summary>
/// Effect of an owned upgrade; subclasses are created by AbilityCreator.
/// </summary>
public abstract class Ability
{
	public abstract string GetDescription(Services services);
}
