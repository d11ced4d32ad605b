// Stand-in of Easy Save 2's writer (ES2Writer): Create(key), Write, Save; the file is written by Save.
using System;
using System.Collections.Generic;

public partial class ES2Writer : IDisposable
{
	readonly string key;
	string pending;

	ES2Writer(string key)
	{
		this.key = key;
	}

	public static ES2Writer Create(string key)
	{
		return new ES2Writer(key);
	}

	// The value is taken as it is now. The key holds one value: a later Write replaces an earlier one.
	public void Write<T>(T value)
	{
		pending = ES2File.ToJson(value);
	}

	public void Write<T>(List<T> value)
	{
		pending = ES2File.ToJson(value);
	}

	public void Save()
	{
		if (pending != null)
			ES2File.WriteText(key, pending);
	}

	// The flag (check for an existing tag to overwrite) changes nothing for a key of one value.
	public void Save(bool checkForOverwrite)
	{
		Save();
	}

	public void Dispose()
	{
	}
}
