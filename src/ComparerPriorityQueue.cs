/*
 * Keeps a min-heap in a list, where the entry at index i sorts no later than its children at 2i+1
 * and 2i+2; Push sifts the new last item up, and Pop moves the last item to the root and sifts it
 * down.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A binary heap: Pop gives the item that sorts first by CompareItems, which uses the comparer
/// unless a subclass orders the items itself.
/// </summary>
public class ComparerPriorityQueue<T>
{
	protected IComparer<T> _comparer;
	private List<T> heap = new List<T>();

	/// <summary>
	/// Leaves _comparer null, so a subclass built this way must override CompareItems.
	/// </summary>
	public ComparerPriorityQueue()
	{
	}

	public ComparerPriorityQueue(IComparer<T> comparer)
	{
		_comparer = comparer;
	}

	public int Count
	{
		get { return heap.Count; }
	}

	protected virtual int CompareItems(T item1, T item2)
	{
		return _comparer.Compare(item1, item2);
	}

	public void Push(T item)
	{
		heap.Add(item);
		int i = heap.Count - 1;
		while (i > 0 && CompareItems(heap[i], heap[(i - 1) / 2]) < 0)
		{
			Swap(i, (i - 1) / 2);
			i = (i - 1) / 2;
		}
	}

	public T Peek()
	{
		// Peek and Pop read heap[0], so on an empty queue the list indexer throws
		// ArgumentOutOfRangeException.
		return heap[0];
	}

	public T Pop()
	{
		T top = heap[0];
		heap[0] = heap[heap.Count - 1];
		heap.RemoveAt(heap.Count - 1);
		int i = 0;
		while (true)
		{
			int first = i;
			int left = 2 * i + 1;
			int right = left + 1;
			if (left < heap.Count && CompareItems(heap[left], heap[first]) < 0)
			{
				first = left;
			}
			if (right < heap.Count && CompareItems(heap[right], heap[first]) < 0)
			{
				first = right;
			}
			if (first == i)
			{
				return top;
			}
			Swap(i, first);
			i = first;
		}
	}

	private void Swap(int _a, int _b)
	{
		T temp = heap[_a];
		heap[_a] = heap[_b];
		heap[_b] = temp;
	}
}
