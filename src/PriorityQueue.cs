/*
 * Three variants of ComparerPriorityQueue that differ only in CompareItems. They use the items'
 * natural order, the natural order reversed, and a supplied comparer reversed.
 */
using System;
using System.Collections.Generic;

public class PriorityQueue<T> : ComparerPriorityQueue<T> where T : IComparable<T>
{
    public PriorityQueue() : base()
    {
    }

    protected override int CompareItems(T item1, T item2)
    {
        return item1.CompareTo(item2);
    }
}

public class ReversePriorityQueue<T> : ComparerPriorityQueue<T> where T : IComparable<T>
{
    public ReversePriorityQueue() : base()
    {
    }

    protected override int CompareItems(T item1, T item2)
    {
        // Swapping the arguments flips the sign of the result, which reverses the natural order.
        return item2.CompareTo(item1);
    }
}

public class ReverseComparerPriorityQueue<T> : ComparerPriorityQueue<T>
{
    public ReverseComparerPriorityQueue(IComparer<T> comparer) : base(comparer)
    {

    }

    protected override int CompareItems(T item1, T item2)
    {
        // Calls the base class's _comparer with swapped arguments to invert its ordering.
        return _comparer.Compare(item2, item1);
    }
}
