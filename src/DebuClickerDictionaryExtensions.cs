/*
 * Typed access to loosely typed string-keyed dictionaries: getters convert the stored object with
 * Convert, setters store simple shapes (dates as binary longs, big integers as decimal strings),
 * the OrDefault forms fall back through GetValueOrDefault, and the SetDefault forms insert a
 * missing nested list or dictionary and report it through a changed flag.
 */
using System;
using System.Collections.Generic;

public static class DebuClickerDictionaryExtensions {
	public static bool GetBool(this IDictionary<string, object> dict, string key){
		// Throws when the key is absent, as the dictionary indexer does; use an OrDefault form for
		// optional keys.
		return Convert.ToBoolean( dict[key] );
	}
	public static bool GetBoolOrDefault(this IDictionary<string, object> dict, string key, bool defaultValue)
	{
		// The default is used only when the key is missing; a stored value is converted, so a
		// stored string "True" also reads as true.
		return Convert.ToBoolean( dict.GetValueOrDefault(key, ()=> defaultValue ) );
	}
	public static bool GetBoolOrDefault(this IDictionary<string, object> dict, string key){
		return GetBoolOrDefault( dict, key, defaultValue: false );
	}
	public static void SetBool(this IDictionary<string, object> dict, string key, bool value){
		dict[key] = value;
	}

	public static int GetInt(this IDictionary<string, object> dict, string key){
		return Convert.ToInt32( dict[key] );
	}
	public static int GetIntOrDefault(this IDictionary<string, object> dict, string key, int defaultValue)
	{
		return Convert.ToInt32( dict.GetValueOrDefault(key, ()=> defaultValue ) );
	}
	public static int GetIntOrDefault(this IDictionary<string, object> dict, string key){
		return GetIntOrDefault( dict, key, defaultValue: 0 );
	}
	public static void SetInt(this IDictionary<string, object> dict, string key, int value){
		dict[key] = value;
	}

	public static string GetString(this IDictionary<string, object> dict, string key){
		return Convert.ToString( dict[key] );
	}
	public static string GetStringOrDefault(this IDictionary<string, object> dict, string key, string defaultValue)
	{
		return Convert.ToString( dict.GetValueOrDefault(key, ()=> defaultValue ) );
	}
	public static void SetString(this IDictionary<string, object> dict, string key, string value){
		dict[key] = value;
	}

	public static DateTime GetDateTime(this IDictionary<string, object> dict, string key){
		// Stored as ToBinary's long, which keeps the Kind along with the ticks, so a UTC time
		// reads back as UTC.
		return DateTime.FromBinary( Convert.ToInt64( dict[key] ) );
	}
	public static void SetDateTime(this IDictionary<string, object> dict, string key, DateTime value){
		dict[key] = value.ToBinary();
	}

	public static DateTime? GetNullableDateTimeOrDefault(this IDictionary<string, object> dict, string key){
		return GetNullableDateTimeOrDefault( dict, key, ()=> null );
	}
	public static DateTime? GetNullableDateTimeOrDefault(this IDictionary<string, object> dict, string key, Func<DateTime?> defaultValue)
	{
		// The default is turned into its binary form so both branches yield the same shape; a key
		// holding null, or a null default, gives null.
		var binary = dict.GetValueOrDefault(
			key,
			()=> defaultValue()?.ToBinary() );
		if( binary != null ){
			return DateTime.FromBinary( Convert.ToInt64( binary ) );
		}
		return null;
	}
	public static void SetNullableDateTime(this IDictionary<string, object> dict, string key, DateTime? value){
		if( value != null ){
			dict[key] = value.Value.ToBinary();
		} else {
			dict[key] = null;
		}
	}

	public static ScottGarland.BigInteger GetBigInteger(this IDictionary<string, object> dict, string key){
		// Big integers are kept as decimal strings, which hold any size, and parsed back here.
		return new ScottGarland.BigInteger( Convert.ToString( dict[key] ) );
	}
	public static ScottGarland.BigInteger GetBigIntegerOrDefault(this IDictionary<string, object> dict, string key)
	{
		return GetBigIntegerOrDefault( dict, key, ()=> 0 );
	}
	public static ScottGarland.BigInteger GetBigIntegerOrDefault(this IDictionary<string, object> dict, string key, Func<ScottGarland.BigInteger> defaultValue)
	{
		return new ScottGarland.BigInteger(
			Convert.ToString(
				dict.GetValueOrDefault(
					key,
					()=> defaultValue().ToString() ) ) );
	}
	public static void SetBigInteger(this IDictionary<string, object> dict, string key, ScottGarland.BigInteger value){
		dict[key] = value.ToString();
	}

	/// <summary>
	/// Inserts the default only when the key is absent and then sets changed to true, never back to
	/// false, so several calls can share one flag; an existing value is returned as is, and the
	/// cast throws if it holds something other than a list.
	/// </summary>
	public static IList<object> SetDefaultList(this IDictionary<string, object> dict, string key, Func<IList<object>> defaultValue, ref bool changed){
		object list;
		if( !dict.TryGetValue( key, out list ) ){
			list = defaultValue();
			dict.Add( key, list );
			changed = true;
		}
		return (IList<object>)list;
	}
	public static IList<object> SetDefaultList(this IDictionary<string, object> dict, string key, Func<IList<object>> defaultValue ){
		// Callers that do not care whether a default was inserted pass a throwaway flag.
		bool c = false;
		return dict.SetDefaultList( key, defaultValue, ref c );
	}
	public static IList<object> SetDefaultList(this IDictionary<string, object> dict, string key, ref bool changed ){
		return dict.SetDefaultList( key, ()=>new List<object>(), ref changed );
	}
	public static IList<object> SetDefaultList(this IDictionary<string, object> dict, string key ){
		bool c = false;
		return dict.SetDefaultList( key, ref c );
	}

	/// <summary>
	/// Same rule as SetDefaultList; the returned dictionary is the stored one, so writes to it
	/// change the parent.
	/// </summary>
	public static IDictionary<string, object> SetDefaultDictionary(this IDictionary<string, object> dict, string key, Func<IDictionary<string, object>> defaultValue, ref bool changed){
		object dictObj;
		if( !dict.TryGetValue( key, out dictObj ) ){
			dictObj = defaultValue();
			dict.Add( key, dictObj );
			changed = true;
		}
		return (IDictionary<string, object>)dictObj;
	}
	public static IDictionary<string, object> SetDefaultDictionary(this IDictionary<string, object> dict, string key, Func<IDictionary<string, object>> defaultValue ){
		bool c = false;
		return dict.SetDefaultDictionary( key, defaultValue, ref c );
	}
	public static IDictionary<string, object> SetDefaultDictionary(this IDictionary<string, object> dict, string key, ref bool changed ){
		return dict.SetDefaultDictionary( key, ()=>new Dictionary<string, object>(), ref changed );
	}
	public static IDictionary<string, object> SetDefaultDictionary(this IDictionary<string, object> dict, string key ){
		bool c = false;
		return dict.SetDefaultDictionary( key, ref c );
	}

	/// <summary>
	/// The value under key, or defaultValue's result where the key or the whole dictionary is absent
	/// (not stored).
	/// </summary>
	public static V GetValueOrDefault<K, V>(this IDictionary<K, V> dict, K key, Func<V> defaultValue){
		V value;
		// A null dictionary counts as a missing key, so lookups in an absent nested dictionary
		// still reach the default.
		return dict != null && dict.TryGetValue( key, out value ) ? value : defaultValue();
	}
}
