/*
 * Renders a big integer as Japanese unit-grouped text by handing its decimal digits, a group size
 * of four and the unit table to GroupingNumber.
 */
using ScottGarland;

public static class JapaneseNumberFormatter {
	/// <summary>
	/// Unit characters ordered largest first, ending with an empty suffix for the lowest group.
	/// </summary>
	static string[] units = {
		"垓",
		"京",
		"兆",
		"億",
		"万",
		string.Empty
	};
	public static string FormatToJapaneseString (this BigInteger value, int maxGroupCount = 2) {
		
		return GroupingNumber.Parse (value.ToString(), 4, units, true)
			.ToString (maxGroupCount);
	}
	
	
}
