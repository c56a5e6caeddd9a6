/*
 * Orders GameEventHandler instances by ascending Priority, so lower values sort first.
 */
using System.Collections;
using System.Collections.Generic;

public class HandlerComparer : IComparer<GameEventHandler>
{
	public HandlerComparer()
	{
	}

	public int Compare(GameEventHandler x, GameEventHandler y)
	{
        return x.Priority - y.Priority;
	}
}
