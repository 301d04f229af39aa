/*
 * Turns one JSON object for an upgrade into fixed fields. Required keys are read directly and
 * throw when missing; optional ones fall back to defaults supplied by lambdas through
 * GetValueOrDefault. The abilities and both requirement lists are built from nested objects by
 * AbilityCreator and RequirementCreator. All values are read once in the constructor and exposed
 * read-only.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ScottGarland;

/// <summary>
/// Read-only upgrade definition built from one deserialized JSON object.
/// </summary>
public class UpgradeMetadata
{
	string _id;
	string _displayName;
	string _description;
	BigInteger _cost;
	string _icon;
	string _lockedIcon;
	string _thumbnail;
	bool _drawIconFrame;
	Ability[] _abilities;
	Requirement[] _requirementsToReveal;
	Requirement[] _requirementsToBuy;
	
	public UpgradeMetadata(IDictionary<string, object> dict)
	{
		// id, display_name and cost are required; cost is a string so it may exceed long.
		_id = Convert.ToString (dict ["id"]);
		_displayName = Convert.ToString (dict ["display_name"]);
		// A missing description shows as "--". A missing icon, locked icon or thumbnail becomes an
		// empty string.
		_description = Convert.ToString (dict.GetValueOrDefault ("description", () => "--"));
		_cost = new BigInteger (Convert.ToString (dict ["cost"]));
		_icon = Convert.ToString (dict.GetValueOrDefault ("icon", () => string.Empty));
		_lockedIcon = Convert.ToString (dict.GetValueOrDefault ("locked_icon", () => string.Empty));
		_thumbnail = Convert.ToString (dict.GetValueOrDefault ("thumbnail", () => string.Empty));
		// The icon frame is drawn unless the key is present and false.
		_drawIconFrame = Convert.ToBoolean (dict.GetValueOrDefault ("draw_icon_frame", () => true));
		_abilities = GetList (dict, "abilities").Select (AbilityCreator.CreateFromDictionary).ToArray ();
		_requirementsToReveal = GetList (dict, "requirements_to_reveal").Select (RequirementCreator.CreateFromDictionary).ToArray ();
		_requirementsToBuy = GetList (dict, "requirements_to_buy").Select (RequirementCreator.CreateFromDictionary).ToArray ();
	}
	
	static IEnumerable<Dictionary<string, object>> GetList(IDictionary<string, object> dict, string key)
	{
		// A missing key gives an empty sequence. The value must be a List<object> whose elements
		// are each a Dictionary<string, object>; otherwise a cast throws InvalidCastException, for
		// elements when ToArray in the constructor enumerates them.
		return ((List<object>)dict.GetValueOrDefault (key, () => new List<object>())).Cast<Dictionary<string, object>> ();
	}
	
	public string id { get { return _id; } }
	public string displayName { get { return _displayName; } }
	public string description { get { return _description; } }
	public BigInteger cost { get { return _cost; } }
	public string icon { get { return _icon; } }
	public string lockedIcon { get { return _lockedIcon; } }
	public string thumbnail { get { return _thumbnail; } }
	public bool drawIconFrame { get { return _drawIconFrame; } }
	public Ability[] abilities { get { return _abilities; } }
	public Requirement[] requirementsToReveal { get { return _requirementsToReveal; } }
	public Requirement[] requirementsToBuy { get { return _requirementsToBuy; } }
}
