/*
 * Builds a Requirement subclass from a data dictionary by looking up its type name at run time.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public static class RequirementCreator
{
	public static Requirement CreateFromDictionary(IDictionary<string, object> dict)
	{
		var klass = Convert.ToString(dict ["class"]);
		// Searches every loaded assembly for a type whose simple name equals the class value; the
		// first match wins.
		Type type = AppDomain.CurrentDomain.GetAssemblies()
			.SelectMany (asm => asm.GetTypes() )
				.FirstOrDefault (t => t.Name == klass);
		
		// The chosen type must have a constructor that takes the dictionary.
		return (Requirement)Activator.CreateInstance (type, new object[] { dict });
	}
}
