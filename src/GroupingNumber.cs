/*
 * Splits a decimal string into digit groups from the right, tags each with a unit name, then
 * prints only the nonzero groups, optionally just the first few.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;

public class GroupingNumber {
	bool _negative;
	Group[] _groups;

	public GroupingNumber(bool negative, Group[] groups){
		_negative = negative;
		_groups = groups;
	}

	public bool negative {
		get { return _negative; }
		set { _negative = value; }
	}
	public Group[] groups {
		get { return _groups; }
		set { _groups = value; }
	}

	public static GroupingNumber Parse(string s, int groupSize, string[] units, bool removeLeadingZeros = true){
		var groups = new List<string>();
		bool negative = false;

		// Sign
		int pos = 0;
		if( s[0] == '-' ){
			negative = true;
			pos++;
		}

		var len = s.Length - pos;

		// Leading Zeroes
		var leading = len % groupSize;
		// The short first group: "1234567" with size 3 gives leading 1, so the groups are "1",
		// "234", "567".
		if( leading >= 1 ){
			var g = s.Substring( pos, leading );
			if( removeLeadingZeros ){
				g = g.TrimStart( '0' );
			}
			groups.Add( g );
		}

		// Other
		for( int i = pos + leading; i < len; i += groupSize ){
			var g = s.Substring( i, groupSize );
			if( removeLeadingZeros ){
				g = g.TrimStart( '0' );
			}
			groups.Add( g );
		}

		// Make unit correspond to groups
		if( units.Length >= groups.Count ){
			units = units.Skip( units.Length - groups.Count ).ToArray();
		}
		var offset = groups.Count - units.Length;

		var ret_groups = new List<Group>();
		for( int i = 0; i < groups.Count; i++ ){
			ret_groups.Add( new Group(
					groups[i],
					units.ElementAtOrDefault( i - offset )
			) );
		}

		return new GroupingNumber( negative, ret_groups.ToArray() );
	}

	public override string ToString(){
		return ToString( int.MaxValue );
	}

	// ゼロのみの表記抑制
	// `0.999 * GameConstants.T` の場合は `1000T` のようになる
	public string ToString(int maxGroupCount){
		if( _groups.Length == 1 ){
			var s = _groups[0].number;
			if( s.All( c => c == '0' ) ) return "0";
		}

		var sb = new StringBuilder();

		if( _negative ){
			sb.Append( '-' );
		}
		int count = 0;
		var maxCount = System.Math.Min( _groups.Length, maxGroupCount );
		foreach( var g in _groups ){
			var s = g.number;
			// With zero trimming an all-zero group becomes empty, and All is true on an empty
			// string, so it is skipped and not counted.
			if( s.All( c => c == '0' ) ) continue;
			sb.Append(
				g.number +
				g.unit );
			count++;

			if( count >= maxCount ) break;
		}
		return sb.ToString();
	}

	public class Group {
		public string number;
		public string unit;

		public Group(string number, string unit){
			this.number = number;
			this.unit = unit;
		}
	}
}
