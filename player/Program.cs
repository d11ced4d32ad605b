// The start's console: boots the game from data/ (GAME_DATA_FILE, default data/settings.json beside the
// project) and reads the player's commands from standard input, one a line, printing what each shows.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		string data = Environment.GetEnvironmentVariable("GAME_DATA_FILE");
		if (string.IsNullOrEmpty(data))
			data = FindData(AppContext.BaseDirectory) ?? FindData(Directory.GetCurrentDirectory());
		Player.Boot(data);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(Player.Run(line));
			if (line.Trim() == "quit")
				break;
		}
	}

	// data/settings.json in this folder or the nearest one above it.
	static string FindData(string dir)
	{
		for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
		{
			string path = Path.Combine(d.FullName, "data", "settings.json");
			if (File.Exists(path))
				return path;
		}
		return null;
	}
}
