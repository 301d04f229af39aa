/*
 * Unlock condition that is met once a named upgrade is owned, with a description built from that
 * upgrade's display name.
 */
using System;

using System.Collections.Generic;

public class RequirementUpgradeOwned : Requirement
{
	string _upgrade;
	
	public RequirementUpgradeOwned(Dictionary<string, object> dict) 
	{
		_upgrade = Convert.ToString (dict["upgrade"]);
	}
	
	public string upgrade
	{
		get
		{
			return _upgrade;
		}
	}
	
	public override bool IsUnlocked (Services services)
	{
		// Looks the upgrade up by id on each call, so it reflects the current owned state.
		return services.GetService<Upgrades>().GetUpgrade(_upgrade).owned;
	}
	
	public override string GetDescription(Services services)
	{
		var upgrades = services.GetService<Upgrades>();
		// Uses the upgrade's display name followed by a fixed suffix.
		return string.Format ("{0}入手", upgrades.GetUpgrade(_upgrade).displayName);
	} 
}
