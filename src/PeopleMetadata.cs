/*
 * Builds one entry's read-only definition from a deserialized JSON dictionary. Required keys are
 * read directly, optional keys fall back to defaults, and each requirement entry is turned into a
 * Requirement through RequirementCreator.
 */
using System.Linq;
using System;
using System.Collections.Generic;

using ScottGarland;


public class PeopleMetadata
{
	string _id;
	string _displayName;
	string _description;
	BigInteger _baseCost;
	BigInteger _baseKPS;
	string _room;
	string _food;
	
	Requirement[] _requirements;
	
	public PeopleMetadata(IDictionary<string, object> dict)
	{
		
		// id, display_name, base_cost and base_kps are required; the dictionary indexer throws
		// KeyNotFoundException when one is missing.
		_id = Convert.ToString (dict ["id"]);
		_displayName = Convert.ToString (dict ["display_name"]);
		_description = Convert.ToString (dict.GetValueOrDefault ("description", () => "--"));
		// Amounts go through strings into BigInteger, so values beyond the range of long can be
		// written in the data.
		_baseCost = new BigInteger (Convert.ToString (dict ["base_cost"]));
		_baseKPS = new BigInteger (Convert.ToString (dict ["base_kps"]));
		_room = Convert.ToString (dict.GetValueOrDefault ("room", () => string.Empty));
		_food = Convert.ToString (dict.GetValueOrDefault ("food", () => string.Empty));
		// Each requirement item must be a Dictionary<string, object>, and the list itself a
		// List<object>, or the casts throw.
		_requirements = ((List<object>)dict.GetValueOrDefault ("requirements", () => new List<object>()))
			.Select (item => RequirementCreator.CreateFromDictionary ((Dictionary<string, object>)item))
				.ToArray ();
	}
	
	public string id
	{
		get 
		{
			return _id;
		}
	}
	
	public string displayName
	{
		get 
		{
			return _displayName;
		}
	}
	
	public string description
	{
		get 
		{
			return _description;
		}
	}
	
	public BigInteger baseCost
	{
		get 
		{
			return _baseCost;
		}
	}
	
	public BigInteger baseKPS
	{
		get 
		{
			return _baseKPS;
		}
	}
	
	public string room
	{
		get 
		{
			return _room;
		}
	}
	
	public string food
	{
		get 
		{
			return _food;
		}
	}
	
	public Requirement[] requirements
	{
		get 
		{
			return _requirements;
		}
	}
	
}
