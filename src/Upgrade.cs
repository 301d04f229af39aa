/*
 * Wraps one upgrade's read-only metadata together with its saved ownership record and the shared
 * Services. It forwards the metadata fields and answers whether the upgrade is revealed or
 * buyable. Buy checks the buy requirements and ownership, then spends the cost through KcalData,
 * and marks the record owned only when that succeeds. BuyForFree skips all of these checks.
 */
using System.Linq;

using ScottGarland;

/// <summary>
/// A purchasable upgrade: metadata combined with its saved ownership.
/// </summary>
public class Upgrade
{
	UpgradeMetadata _metadata;
	Services _services;
	UpgradesData.Upgrade _data;
	
	public Upgrade(UpgradeMetadata metadata, Services services)
	{
		_metadata = metadata;
		_services = services;
		// UpgradesData must already be registered when this is constructed.
		_data = _services.GetService<UpgradesData>().GetUpgrade(_metadata.id);
	}
	
	public UpgradeMetadata metadata { get { return _metadata; } }
	public UpgradesData.Upgrade data { get { return _data; } }
	public string id { get { return _metadata.id; } }
	public bool owned { get { return _data.owned; } }
	public BigInteger cost { get { return _metadata.cost; } }
	public string displayName { get { return _metadata.displayName; } }
	public string icon { get { return _metadata.icon; } }
	public string lockedIcon { get { return _metadata.lockedIcon; } }
	public string thumbnail { get { return _metadata.thumbnail; } }
	public bool drawIconFrame { get { return _metadata.drawIconFrame; } }
	public string description { get { return _metadata.description; } }
	public Ability[] abilities { get { return _metadata.abilities; } }
	public Requirement[] requirementsToBuy { get { return _metadata.requirementsToBuy; } }
	
	public bool IsRevealed()
	{
		// Every requirement must be unlocked. An empty list gives true, so an upgrade with no
		// reveal requirements is always revealed.
		return _metadata.requirementsToReveal.All(r => r.IsUnlocked(_services));
	}
	
	public bool IsBuyable()
	{
		Requirement firstUnmet;
		return IsBuyable(out firstUnmet);
	}
	
	public bool IsBuyable(out Requirement firstUnmet)
	{
		// The first unmet requirement in listed order, or null when all are met.
		firstUnmet = _metadata.requirementsToBuy.FirstOrDefault(r => r.IsUnlocked(_services) == false);
		return firstUnmet == null;
	}
	
	public bool Buy()
	{
		if (!IsBuyable() || owned)
		{
			return false;
		}
		var kcalData = _services.GetService<KcalData>();
		// If KcalData is null or Spend returns false, ownership is not set and the result is
		// false.
		if (kcalData != null && kcalData.Spend(cost))
		{
			_data.owned = true;
			return true;
		}
		return false;
	}
	
	public void BuyForFree()
	{
		_data.owned = true;
	}
	
	public string[] GetAbilityDescriptions()
	{
		// Each ability describes itself using the Services, in metadata order.
		return _metadata.abilities.Select(a => a.GetDescription(_services)).ToArray();
	}
}
