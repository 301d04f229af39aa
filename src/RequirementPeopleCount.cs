/*
 * Unlock condition that is met once a named entry has been bought at least a given number of
 * times, with a description built from that entry's display name.
 */
using System;
using System.Collections.Generic;

public class RequirementPeopleCount : Requirement
{
	string _people;
	int _count;
	
	public RequirementPeopleCount(Dictionary<string, object> dict) 
	{
		_people = Convert.ToString (dict["people"]);
		_count = Convert.ToInt32 (dict ["count"]);
	}
	
	public string people
	{
		get
		{
			return _people;
		}
	}
	
	public int count
	{
		get
		{
			return _count;
		}
	}
	
	public override bool IsUnlocked(Services services)
	{
		// Compares against the live count of the entry whose id is stored in _people, looked up in
		// Peoples on each call.
		return services.GetService<Peoples>().GetPeople(_people).count >= count;
	}
	
	public override string GetDescription(Services services)
	{
		var peoples = services.GetService<Peoples>();
		// Joins the entry's display name with the required count into one label.
		return string.Format("{0}{1}人", peoples.GetPeople(_people).displayName, _count);
	}
}
