/*
 * Keeps a current kcal count, its highest value and a running total as big integers in a JSONFile
 * root. Every private setter writes through to the JSON and sets the changed flag, which lets a
 * saver such as Autosave find the object and later call MarkAsUnchanged.
 */
using System;
using ScottGarland;
using UnityEngine;

// 카운트 관리
public class KcalData : MonoBehaviour, IData
{
	public JSONFile _json;
	bool _changed = false;

	public JSONFile json
	{
		get
		{
			return this._json;
		}
	}

	public bool changed
	{
		get
		{
			return this._changed;
		}
	}

	public BigInteger kcal
	{
		get
		{
			return this.rawKcal;
		}
	}

	public BigInteger highestKcal
	{
		get
		{
			// The stored highest can lag behind a larger current count, so the getter reports
			// whichever is greater.
			return Max(this.rawHighestKcal, this.rawKcal);
		}
	}

	public BigInteger totalKcal
	{
		get
		{
			return this.rawTotalKcal;
		}
	}

	BigInteger rawKcal
	{
		get
		{
			return this._json.root.GetBigIntegerOrDefault("kcal");
		}
		set
		{
			this._json.root.SetBigInteger("kcal", value);
			this._changed = true;
		}
	}

	BigInteger rawHighestKcal
	{
		get
		{
			return this._json.root.GetBigIntegerOrDefault("highest_kcal");
		}
		set
		{
			this._json.root.SetBigInteger("highest_kcal", value);
			this._changed = true;
		}
	}

	BigInteger rawTotalKcal
	{
		get
		{
			return this._json.root.GetBigIntegerOrDefault("total_kcal");
		}
		set
		{
			this._json.root.SetBigInteger("total_kcal", value);
			this._changed = true;
		}
	}

	public void Save()
	{
		this._json.Save();
	}

	public void Gain(BigInteger value)
	{
		// Negative gains throw, so the total never decreases.
		if (value < 0) throw new InvalidOperationException();
		this.rawTotalKcal += value;
		this.rawKcal += value;
		// This runs after kcal has grown. With highest 10, kcal 8 and a gain of 5, kcal becomes 13
		// and the stored highest becomes 13.
		this.rawHighestKcal = Max(this.highestKcal, this.rawKcal);
	}

	public bool Spend(BigInteger value)
	{
		// On failure nothing is written, so the changed flag stays as it was. With kcal 5,
		// Spend(8) returns false.
		if (this.rawKcal >= value)
		{
			this.rawKcal -= value;
			return true;
		}

		return false;
	}

	public void Reduce(BigInteger value)
	{
		// Clamps at zero: with kcal 5, Reduce(8) sets 0, and Reduce(5) also takes this branch and
		// sets 0.
		if (value < this.rawKcal)
		{
			this.rawKcal -= value;
			return;
		}

		this.rawKcal = 0;
	}

	public void Clear()
	{
		this.rawKcal = 0;
	}

	public void MarkAsUnchanged()
	{
		this._changed = false;
	}

	static BigInteger Max(BigInteger a, BigInteger b)
	{
		return (a >= b) ? a : b;
	}
}
