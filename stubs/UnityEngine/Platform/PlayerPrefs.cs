// Stand-in of the Unity engine (UnityEngine.PlayerPrefs, core module): real, kept in one file
// (PlayerPrefs.json) under Application.persistentDataPath, written at every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public partial class PlayerPrefs
	{
		// Values are stored with their type: "i:5", "f:0.5", "s:text"; a Get of another type gives the default.
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (values == null || loadedFrom != file)
				{
					loadedFrom = file;
					values = File.Exists(file)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		static void Set(string key, string typed)
		{
			Values[key] = typed;
			Save();
		}

		static bool TryGet(string key, char type, out string raw)
		{
			raw = null;
			string typed;
			if (!Values.TryGetValue(key, out typed) || typed[0] != type) return false;
			raw = typed.Substring(2);
			return true;
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string raw;
			return TryGet(key, 'i', out raw) ? int.Parse(raw, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string raw;
			return TryGet(key, 'f', out raw) ? float.Parse(raw, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string raw;
			return TryGet(key, 's', out raw) ? raw : defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			Dictionary<string, string> current = Values;
			File.WriteAllText(loadedFrom, JsonSerializer.Serialize(current));
		}
	}
}
