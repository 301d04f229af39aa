using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Miveno.Ads;
using UnityEngine;
using UnityUtility;
/// <summary>
/// Loads the Resources "AdSettings" CSV and groups its rows by ad name.
/// </summary>
public class AdSettings : SingletonMonoBehaviour<AdSettings>
{
	IGrouping<string, AdSettingsCase>[] caseGroups;
	public AdSettingsCase[] GetCases(string name)
	{
		var group = caseGroups.FirstOrDefault(g => g.Key == name);
		return group == null ? new AdSettingsCase[0] : group.ToArray();
	}
	/// <summary>
	/// A condition is "Platform" or "Platform/Language", compared case-sensitively with the
	/// RuntimePlatform and SystemLanguage names. Two-part rows sort first, so a language row wins.
	/// Example: on Android in Japanese, "Android/Japanese" beats "Android". The sort is stable, so
	/// among equal rows the earlier one wins. Null if nothing matches.
	/// </summary>
	public AdSettingsCase GetCase(string adName)
	{
		var platformString = Application.platform.ToString();
		return GetCases(adName).Select(c => new { c, parts = c.condition.Split('/') })
			.OrderByDescending(a => a.parts.Length).Where(a =>
		(a.parts.Length == 1 && a.parts[0] == platformString) ||
		(a.parts.Length == 2 && a.parts[0] == platformString && a.parts[1] == Application.systemLanguage.ToString())
		).Select(a => a.c).FirstOrDefault();
	}
	/// <summary>
	/// The AdDef of GetCase's row, or an empty one (network None) where no row matches.
	/// </summary>
	public AdDef GetAdDef(string adName)
	{
		var settingCase = GetCase(adName);
		return settingCase == null ? new AdDef() : settingCase.ToAdDef();
	}

	void Awake()
	{
		var settingsFile = Resources.Load("AdSettings", typeof(TextAsset)) as TextAsset;
		if (!settingsFile)
		{
			Debug.LogError("CSV file not found.", this);
			return;
		}

		// Line ends ("\r\n", "\r" or "\n") become Environment.NewLine, the break CSVReader matches
		// by default.
		string csvText = settingsFile.text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", System.Environment.NewLine);
		// Skip(1) drops the header row. Every data row needs at least six columns; extra columns
		// are ignored.
		caseGroups = CSVHelper.ReadAllValuesFromString(csvText).Skip(1).Select(row => new AdSettingsCase
		{
			name = row[0],
			condition = row[1],
			network = row[2],
			id1 = row[3],
			id2 = row[4],
			id3 = row[5]
		}).GroupBy(r => r.name).ToArray();
	}
}

public class AdSettingsCase
{
	public string name;
	public string condition;
	public string network;
	public string id1, id2, id3;

	/// <summary>
	/// network must match an AdNetworks member name exactly; Enum.Parse is case-sensitive and
	/// throws otherwise.
	/// </summary>
	public AdDef ToAdDef()
	{
		return new AdDef()
		{
			NetworkType = (AdNetworks)System.Enum.Parse(typeof(AdNetworks), network),
			AdId1 = id1,
			AdId2 = id2,
			AdId3 = id3
		};
	}
}
public static class CSVHelper
{
	public static string[][] ReadAllValuesFromString(string s)
	{
		return ReadAllValues(new CSVReader(new System.IO.StringReader(s)));
	}

	public static string[][] ReadAllValuesFromFile(string path)
	{
		using (var file = System.IO.File.OpenText(path))
			return ReadAllValues(new CSVReader(file));
	}

	/// <summary>
	/// Collects values until end of file. End of file also ends a row, so a last row without a
	/// trailing break is still kept.
	/// </summary>
	public static string[][] ReadAllValues(CSVReader reader)
	{
		var rows = new List<string[]>();
		var values = new List<string>();

		while (true)
		{
			bool endOfRow, endOfFile;
			var value = reader.ReadValue(out endOfRow, out endOfFile);
			values.Add(value);

			if (endOfRow)
			{
				// A row holding a single empty value is a blank line and is dropped. Example: ""
				// is dropped, but "," gives two empty values and is kept.
				if (values.Count > 1 || values.First() != string.Empty)
				{
					rows.Add(values.ToArray());
				}
				values.Clear();

				if (endOfFile)
				{
					return rows.ToArray();
				}
			}
		}
	}
}
/// <summary>
/// Reads one value per call. state 0 is unquoted, 1 is inside quotes, and 2 follows a closing
/// quote.
/// </summary>
public class CSVReader
{
	private BufferedTextReader _reader;

	// Settings
	private char _separator = ',';
	private string _newLine = System.Environment.NewLine;
	private char _quote = '"';
	private string _escapedQuote = "\"\"";

	private System.Text.StringBuilder _buffer = new System.Text.StringBuilder();

	public CSVReader(BufferedTextReader reader)
	{
		_reader = reader;
	}

	public CSVReader(System.IO.TextReader reader)
		: this(new BufferedTextReader(reader))
	{
	}

	public BufferedTextReader baseReader
	{
		get { return _reader; }
	}

	public char separator
	{
		get { return _separator; }
		set { _separator = value; }
	}

	public string newLine
	{
		get { return _newLine; }
		set { _newLine = value; }
	}

	public char quote
	{
		get { return _quote; }
		set
		{
			_quote = value;
			// The escaped form is always the quote character doubled.
			_escapedQuote = new string(_quote, 2);
		}
	}

	public string ReadValue(out bool isEndOfRow, out bool isEndOfFile)
	{
		int state = 0;
		_buffer.Length = 0;

		while (true)
		{
			// EOF
			if (_reader.isEOF)
			{
				// End of input also ends the row, so empty input returns "" once.
				isEndOfRow = true;
				isEndOfFile = true;
				break;
			}

			// State 1: Parsing inside a quoted value 
			else if (state == 1)
			{
				// A doubled quote inside quotes adds one quote character, e.g. "a""b" reads as a"b.
				if (_reader.SkipChars(_escapedQuote))
				{
					_buffer.Append(_quote);
				}
				// Possible closing quote
				else if (_reader.SkipChar(_quote))
				{
					// Switch to state 2 without writing any character.
					// It allows to know in State 2 that we (probably) read
					// a closing quote, not an escaped quote.
					state++;
				}
				// Anything else: just append to value
				else
				{
					_buffer.Append((char)_reader.ReadChar());
				}

			}

			// Separator
			else if (_reader.SkipChar(_separator))
			{
				// Reached only outside quotes, because state 1 is tested first; a separator or
				// line break inside quotes is kept as text.
				isEndOfRow = false;
				isEndOfFile = false;
				break;
			}

			// New Line
			else if (_reader.SkipChars(_newLine))
			{
				isEndOfRow = true;
				isEndOfFile = false;
				break;
			}

			// State 2: Parsing outside a quoted value
			else if (state == 2)
			{
				// Values must be separated by a separator or a new line (covered above)
				throw new System.InvalidOperationException();
			}

			// Escaped Quote
			else if (_buffer.Length >= 1 && _reader.SkipChars(_escapedQuote))
			{
				// In unquoted text a doubled quote adds one quote character, e.g. a""b reads as
				// a"b. At the start of a value "" is an empty quoted value.
				_buffer.Append(_quote);
			}

			// Quote
			else if (_reader.SkipChar(_quote))
			{
				// Expected a value before
				if (_buffer.Length >= 1)
				{
					// A quote may only open a value at its start, so ab"c throws.
					throw new System.InvalidOperationException();
				}

				// Switch to state 1
				state++;
			}

			// Anything else: just append to value
			else
			{
				_buffer.Append((char)_reader.ReadChar());
			}
		}
		return _buffer.ToString();
	}
}
/// <summary>
/// Lookahead queue over a TextReader. Peek methods never consume; Skip methods consume only on a
/// match.
/// </summary>
public class BufferedTextReader : System.IDisposable
{
	private System.IO.TextReader _reader;
	private System.Collections.Generic.Queue<char> _buffer;

	public BufferedTextReader(System.IO.TextReader reader)
	{
		_reader = reader;
		_buffer = new System.Collections.Generic.Queue<char>();
	}

	~BufferedTextReader()
	{
		Dispose(false);
	}

	public System.IO.TextReader baseReader
	{
		get { return this._reader; }
	}

	public bool isEOF
	{
		get
		{
			// May read one character from the base reader into the queue.
			return (PeekChar() == -1);
		}
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}

	public int PeekChar()
	{
		string s = PeekChars(1);
		return (s != null) ? s.First() : -1;
	}

	public string PeekChars(int count)
	{
		string s;
		return PeekChars(count, out s) ? s : null;
	}

	public bool PeekChars(int count, out string result)
	{
		// Ensure buffer contains at least N characters
		if (EnsureCharsBuffered(count))
		{
			// Convert first N characters in buffer to string
			var sb = new System.Text.StringBuilder();
			foreach (char c in _buffer.Take(count))
			{
				sb.Append(c);
			}

			result = sb.ToString();
			return true;
		}

		// End of buffer reached
		else
		{
			result = null;
			return false;
		}
	}

	public int ReadChar()
	{
		char c;
		return ReadChar(out c) ? c : -1;
	}

	public bool ReadChar(out char result)
	{
		// Ensure buffer contains at least one character
		if (EnsureCharsBuffered(1))
		{
			// Dequeue the first character from the buffer
			result = _buffer.First();
			// The queue already holds a character, so this skip always succeeds and removes the
			// head just read.
			SkipChars(1);
			return true;
		}

		// End of buffer reached
		else
		{
			result = '\0';
			return false;
		}
	}

	public bool SkipChar(char c)
	{
		string s;
		if (PeekChars(1, out s) && s == c.ToString())
		{
			SkipChars(1);
			return true;
		}
		return false;
	}

	public bool SkipChars(int count)
	{
		if (EnsureCharsBuffered(count))
		{
			for (int i = 0; i < count; i++)
			{
				_buffer.Dequeue();
			}
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool SkipChars(string s)
	{
		string peeked;
		// On a partial match nothing is consumed. Example: newLine "\r\n" with only "\r" left
		// returns false and keeps "\r".
		if (PeekChars(s.Length, out peeked) && peeked == s)
		{
			SkipChars(s.Length);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Pulls from the base reader until count characters are queued. At end of input it returns
	/// false and keeps what it read.
	/// </summary>
	public bool EnsureCharsBuffered(int count)
	{
		while (_buffer.Count < count)
		{
			int intCharacter = _reader.Read();
			if (intCharacter == -1)
			{
				// End of String
				return false;
			}
			else
			{
				// Cast to char and add to Buffer
				_buffer.Enqueue((char)intCharacter);
			}
		}
		return true;
	}

	#region IDisposable Members

	private bool disposed;

	/// <summary>
	/// The base reader is disposed only from Dispose(), never from the finalizer. Repeated calls do
	/// nothing.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (!this.disposed)
		{
			if (disposing)
			{
				this._reader.Dispose();
			}

			disposed = true;
		}
	}
	#endregion
}
