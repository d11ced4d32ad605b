// Stand-in of NGUI (BetterList<T>): a list used as a stack of items; Pop takes the last one (default(T)
// when empty).
using System.Collections.Generic;

public partial class BetterList<T>
{
	readonly List<T> items = new List<T>();

	public void Add(T item)
	{
		items.Add(item);
	}

	public T Pop()
	{
		if (items.Count == 0)
			return default(T);
		T last = items[items.Count - 1];
		items.RemoveAt(items.Count - 1);
		return last;
	}

	public bool Contains(T item)
	{
		return items.Contains(item);
	}
}
