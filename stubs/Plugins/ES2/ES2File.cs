// Part of the Easy Save 2 stand-in (no ES2 class of this name): the file of a key and its format.
// File: <Application.persistentDataPath>/<key>. Content: the value as JSON (Newtonsoft, indented; a "$type"
// only where a member holds a subtype of its declared type). Reading builds new lists and objects rather
// than adding to the ones a constructor made.
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

static partial class ES2File
{
	static readonly JsonSerializerSettings settings = new JsonSerializerSettings
	{
		Formatting = Formatting.Indented,
		TypeNameHandling = TypeNameHandling.Auto,
		ObjectCreationHandling = ObjectCreationHandling.Replace,
		DateParseHandling = DateParseHandling.None
	};

	public static string PathOf(string key)
	{
		return Path.Combine(Application.persistentDataPath, key);
	}

	public static string ToJson<T>(T value)
	{
		return JsonConvert.SerializeObject(value, typeof(T), settings);
	}

	public static void WriteText(string key, string json)
	{
		string path = PathOf(key);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, json);
	}

	public static void Write<T>(string key, T value)
	{
		WriteText(key, ToJson(value));
	}

	public static T Read<T>(string key)
	{
		return JsonConvert.DeserializeObject<T>(File.ReadAllText(PathOf(key)), settings);
	}
}
