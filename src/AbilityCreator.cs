using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Builds an ability from the JSON "class" field by reflection, as RequirementCreator does.
/// </summary>
public static class AbilityCreator
{
	public static Ability CreateFromDictionary(IDictionary<string, object> dict)
	{
		var klass = Convert.ToString(dict ["class"]);
		Type type = AppDomain.CurrentDomain.GetAssemblies()
			.SelectMany (asm => asm.GetTypes() )
				.FirstOrDefault (t => t.Name == klass);
		return (Ability)Activator.CreateInstance (type, new object[] { dict });
	}
}
