// Stand-in for the ScottGarland.BigInteger plug-in: an integer of any size over System.Numerics.BigInteger.
using System.Globalization;
using N = System.Numerics.BigInteger;

namespace ScottGarland
{
	public struct BigInteger
	{
		readonly N _v;

		BigInteger(N v) { _v = v; }
		public BigInteger(long value) { _v = value; }
		public BigInteger(string value) { _v = N.Parse(value, CultureInfo.InvariantCulture); }

		public static implicit operator BigInteger(int value) { return new BigInteger(value); }
		public static implicit operator BigInteger(long value) { return new BigInteger(value); }
		public static implicit operator BigInteger(ulong value) { return new BigInteger((N)value); }

		public static BigInteger operator +(BigInteger a, BigInteger b) { return new BigInteger(a._v + b._v); }
		public static BigInteger operator -(BigInteger a, BigInteger b) { return new BigInteger(a._v - b._v); }
		public static BigInteger operator *(BigInteger a, BigInteger b) { return new BigInteger(a._v * b._v); }
		public static BigInteger operator /(BigInteger a, BigInteger b) { return new BigInteger(a._v / b._v); }

		public static bool operator <(BigInteger a, BigInteger b) { return a._v < b._v; }
		public static bool operator >(BigInteger a, BigInteger b) { return a._v > b._v; }
		public static bool operator <=(BigInteger a, BigInteger b) { return a._v <= b._v; }
		public static bool operator >=(BigInteger a, BigInteger b) { return a._v >= b._v; }

		/// <summary>
		/// Equality goes only through Equals here, because this stub defines no == or != operator,
		/// which the ScottGarland class provides.
		/// </summary>
		public override bool Equals(object obj) { return obj is BigInteger && ((BigInteger)obj)._v == _v; }
		public override int GetHashCode() { return _v.GetHashCode(); }
		public override string ToString() { return _v.ToString(CultureInfo.InvariantCulture); }
	}
}
