// Stand-in of Easy Save 2's reader (ES2Reader): Create(key), Read<T>, ReadList<T>, ReadDictionary<K, V>.
using System;
using System.Collections.Generic;

public partial class ES2Reader : IDisposable
{
	readonly string key;

	ES2Reader(string key)
	{
		this.key = key;
	}

	public static ES2Reader Create(string key)
	{
		return new ES2Reader(key);
	}

	public T Read<T>()
	{
		return ES2File.Read<T>(key);
	}

	public List<T> ReadList<T>()
	{
		return ES2File.Read<List<T>>(key);
	}

	public Dictionary<TKey, TValue> ReadDictionary<TKey, TValue>()
	{
		return ES2File.Read<Dictionary<TKey, TValue>>(key);
	}

	public void Dispose()
	{
	}
}
