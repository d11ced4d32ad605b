// Stand-in of Easy Save 2 (class ES2): Exists, Save, Load<T>, LoadList<T>, Delete, as the game calls them.
// Real persistence: each key is one file of that name under Application.persistentDataPath (GAME_DATA_DIR),
// holding the JSON of the saved value (Newtonsoft; see ES2File), read back as the type asked for.
using System.Collections.Generic;
using System.IO;

public partial class ES2
{
	public static bool Exists(string key)
	{
		return File.Exists(ES2File.PathOf(key));
	}

	public static void Save<T>(T value, string key)
	{
		ES2File.Write(key, value);
	}

	public static T Load<T>(string key)
	{
		return ES2File.Read<T>(key);
	}

	public static List<T> LoadList<T>(string key)
	{
		return ES2File.Read<List<T>>(key);
	}

	public static void Delete(string key)
	{
		string path = ES2File.PathOf(key);
		if (File.Exists(path))
			File.Delete(path);
	}
}
