// Stands in for NGUI's Localization: Resources/Localization.csv, a KEY column then one column per language name.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, List<string>> mDict;
	static List<string> mHeader;
	static string mLanguage = "English";

	/// <summary>
	/// The setter only stores the name, which Get reads again on each lookup; NGUI's setter also
	/// loads that language and tells localized widgets to refresh.
	/// </summary>
	public static string language { get { return mLanguage; } set { mLanguage = value; } }

	public static string Get(string key)
	{
		if (mDict == null) Load();
		List<string> row;
		if (!mDict.TryGetValue(key, out row)) return key;
		string val = Cell(row, mHeader.IndexOf(mLanguage));
		return string.IsNullOrEmpty(val) ? Cell(row, mHeader.IndexOf("English")) : val;
	}

	public static string Format(string key, params object[] parameters)
	{
		return string.Format(Get(key), parameters);
	}

	static string Cell(List<string> row, int i)
	{
		return i > 0 && i < row.Count ? row[i] : null;
	}

	static void Load()
	{
		mDict = new Dictionary<string, List<string>>();
		mHeader = new List<string>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return;
		List<List<string>> rows = ReadCSV(asset.text.TrimStart('\uFEFF'));
		if (rows.Count > 0) mHeader = rows[0];
		for (int i = 1; i < rows.Count; i++)
			if (rows[i][0].Length > 0) mDict[rows[i][0]] = rows[i];
	}

	// 따옴표 안의 쉼표, "" , 줄바꿈을 처리한다
	static List<List<string>> ReadCSV(string s)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder f = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < s.Length; i++)
		{
			char c = s[i];
			if (quoted)
			{
				if (c != '"') f.Append(c);
				else if (i + 1 < s.Length && s[i + 1] == '"') { f.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(f.ToString()); f.Clear(); }
			else if (c == '\n') { row.Add(f.ToString()); f.Clear(); rows.Add(row); row = new List<string>(); }
			else if (c != '\r') f.Append(c);
		}
		if (f.Length > 0 || row.Count > 0) { row.Add(f.ToString()); rows.Add(row); }
		return rows;
	}
}
