/*
 * Multiplies a big integer by a double exactly as the double is stored: the double is split into a
 * sign, an odd integer mantissa and a power of two, which are applied as multiplications and
 * halvings.
 */
using System;

public static class BigIntegerDoubleMultiplication {
	public static ScottGarland.BigInteger MultiplyWithDouble(this ScottGarland.BigInteger lhs, double rhs){
		bool negative;
		long mantissa;
		int exponent;

		DecomposeDouble( rhs, out negative, out mantissa, out exponent );

		var result = lhs;
		if( negative ) result *= -1;
		result *= mantissa;

		if( exponent > 0 ){
			for( int i = 0; i < exponent; i++ ){
				result *= 2;
			}
		} else if( exponent < 0 ){
			for( int i = 0; i < -exponent; i++ ){
				result /= 2;
			}
		}

		return result;
	}

	static void DecomposeDouble(double d, out bool negative, out long mantissa, out int exponent){
		// https://stackoverflow.com/questions/5647706/can-you-extract-the-mantissa-and-the-exponent-separately-from-a-double-value

		long bits = BitConverter.DoubleToInt64Bits( d );

		negative = (bits < 0);
		exponent = (int)((bits >> 52 ) & 0x7ffL);
		mantissa = bits & 0xfffffffffffffL;

		if( exponent == 0 ){
			// No normalized
			exponent += 1;
		} else {
			mantissa |= 0x10000000000000L;
		}
		// 1075 is the exponent bias 1023 plus the 52 fraction bits, so that value = mantissa ×
		// 2^exponent; subnormals use exponent field 1 with no implicit bit.
		exponent -= 1075;

		if( mantissa == 0 ) return;
		// Dropping trailing zero bits shortens the loops; 0.5 starts as 2^52 × 2^-53 and ends as
		// mantissa 1, exponent -1, so one halving.
		while( (mantissa & 1) == 0 ){
			mantissa >>= 1;
			exponent += 1;
		}
	}
}
