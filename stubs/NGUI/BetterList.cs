// Stand-in for NGUI's BetterList<T>: a growable list with a public size, backed by a List<T>.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	readonly List<T> pItems = new List<T>();

	/// <summary>
	/// Number of items, kept equal to the backing list's count by every change.
	/// </summary>
	public int size = 0;

	public T this[int i]
	{
		get { return pItems[i]; }
		set { pItems[i] = value; }
	}

	public IEnumerator<T> GetEnumerator()
	{
		return pItems.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public void Add(T item)
	{
		pItems.Add(item);
		size = pItems.Count;
	}

	public bool Remove(T item)
	{
		bool removed = pItems.Remove(item);
		size = pItems.Count;
		return removed;
	}

	public void RemoveAt(int index)
	{
		pItems.RemoveAt(index);
		size = pItems.Count;
	}

	public bool Contains(T item)
	{
		return pItems.Contains(item);
	}

	public T[] ToArray()
	{
		return pItems.ToArray();
	}
}
