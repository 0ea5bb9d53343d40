// Stands in for UnityEngine.PlayerPrefs: saved integer preferences kept in a text file that the
// host names (EngineHost.SetPrefsFile), one "key<TAB>value" a line, read when named and written on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>(StringComparer.Ordinal);
		static string file;

		internal static void Use(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				int tab = line.LastIndexOf('\t');
				int value;
				if (tab > 0 && int.TryParse(line.Substring(tab + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
					values[line.Substring(0, tab)] = value;
			}
		}

		public static void Save()
		{
			if (file == null) return;
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, int> kv in values)
				b.Append(kv.Key).Append('\t').Append(kv.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
			File.WriteAllText(file, b.ToString());
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void DeleteAll() { values.Clear(); }
	}
}
