/*
 * Keeps player statistics as fields of a JSON root object, reading each with a default when the
 * field is absent and writing it through a typed setter. Every setter raises the dirty flag that
 * changed exposes, and getters leave it alone. A caller can check changed, persist json, then call
 * MarkAsUnchanged.
 */
using UnityEngine;
using ScottGarland;
using System;


public class StatsData : MonoBehaviour, IData {

	// FIELDS ////////////////////

	public JSONFile _json;

	/// <summary>
	/// Raised by each setter even when the written value equals the stored one.
	/// </summary>
	private bool _changed;

	//////////////////////////////


	// GETTERS/SETTERS ///////////

	public JSONFile json {
		get {
			return _json;
		}
	}

	public bool changed {
		get {
			return _changed;
		}
	}

	public DateTime? firstLogin {
		get {
			return _json.root.GetNullableDateTimeOrDefault("first_login");
		}
		set {
			_json.root.SetNullableDateTime("first_login", value);
			_changed = true;
		}
	}

	public DateTime? logout {
		get {
			return _json.root.GetNullableDateTimeOrDefault("logout");
		}
		set {
			_json.root.SetNullableDateTime("logout", value);
			_changed = true;
		}
	}

	public int eatingCount {
		get {
			return _json.root.GetIntOrDefault("eating_count");
		}
		set {
			_json.root.SetInt("eating_count", value);
			_changed = true;
		}
	}

	/// <summary>
	/// Held as BigInteger rather than int, so the total is not limited to int range.
	/// </summary>
	public BigInteger totalEatingProduction {
		get {
			return _json.root.GetBigIntegerOrDefault("total_eating_production");
		}
		set {
			_json.root.SetBigInteger("total_eating_production", value);
			_changed = true;
		}
	}

	public int maxPlateCount {
		get {
			return _json.root.GetIntOrDefault("max_plate_count");
		}
		set {
			_json.root.SetInt("max_plate_count", value);
			_changed = true;
		}
	}

	//////////////////////////////


	// METHODS //////////////////

	public void MarkAsUnchanged() {
		// Only the flag is cleared; the JSON data stays as written.
		_changed = false;
	}

	/////////////////////////////
}
