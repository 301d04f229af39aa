/*
 * Renders a big integer in decimal with a comma between each group of three digits, keeping a
 * leading minus sign.
 */
using System.Text;

public static class BigIntegerFormatter {
	public static string FormatToString(this ScottGarland.BigInteger value){
		string origin = value.ToString();

		var sb = new StringBuilder();

		int start = 0;
		int numberLength = origin.Length;
		if( origin[start] == '-' ){
			sb.Append( origin[start++] );
			numberLength--;
		}

		if( numberLength <= 3 ){
			sb.Append( origin.Substring( start ) );
			return sb.ToString();
		}

		// Digits before the first full group: "-1234567" has 7 digits, so leading is 1 and the
		// result is "-1,234,567".
		var leading = numberLength % 3;
		if( leading > 0 ){
			for( int i = 0; i < leading; i++ ){
				sb.Append( origin[start++] );
			}
			sb.Append( ',' );
		}
		for(;;){
			for( int i = 0; i < 3; i++ ){
				sb.Append( origin[start++] );
			}

			if( start >= origin.Length ) break;
			sb.Append( ',' );
		}

		return sb.ToString();
	}
}
