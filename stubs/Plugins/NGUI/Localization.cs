// Stand-in for the NGUI UI kit's Localization: texts by key and language from Resources/Localization.csv (KEY,English,Japanese,...).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static string[] _languages;
	static Dictionary<string, List<string>> _texts;
	static int _column = 1;

	/// <summary>The current language, the first column until another column's name is set; other names are ignored.</summary>
	public static string language {
		get { return Load() && _column < _languages.Length ? _languages[_column] : null; }
		set {
			if (!Load()) return;
			var index = System.Array.IndexOf(_languages, value);
			if (index > 0) _column = index;
		}
	}

	/// <summary>The key's text in the current language, or the key itself where there is none.</summary>
	public static string Get(string key)
	{
		List<string> row;
		if (key != null && Load() && _texts.TryGetValue(key, out row) && _column < row.Count && row[_column] != "") {
			return row[_column];
		}
		return key;
	}

	static bool Load()
	{
		if (_texts != null) return true;
		var asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
		if (asset == null) return false;
		var rows = ParseCsv(asset.text.TrimStart('\uFEFF'));
		if (rows.Count == 0) return false;
		_languages = rows[0].ToArray();
		_texts = new Dictionary<string, List<string>>();
		for (int i = 1; i < rows.Count; i++) {
			if (rows[i][0] != "") _texts[rows[i][0]] = rows[i];
		}
		return true;
	}

	/// <summary>Rows of fields; quoted fields may hold commas, line breaks and doubled quotes.</summary>
	static List<List<string>> ParseCsv(string text)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i <= text.Length; i++) {
			char c = i < text.Length ? text[i] : '\n';
			if (quoted) {
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
				else quoted = false;
			} else if (c == '"') {
				quoted = true;
			} else if (c == ',' || c == '\n') {
				row.Add(field.ToString());
				field.Length = 0;
				if (c == '\n') {
					if (row.Count > 1 || row[0] != "") rows.Add(row);
					row = new List<string>();
				}
			} else if (c != '\r') {
				field.Append(c);
			}
		}
		return rows;
	}
}
