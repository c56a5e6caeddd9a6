/*
 * Orders PickupBase instances by ascending depthPriority, lower values first.
 */
using System.Collections;
using System.Collections.Generic;

public class PickupComparer : IComparer<PickupBase>
{
	public PickupComparer()
	{
	}

	public int Compare(PickupBase x, PickupBase y)
	{
        return x.depthPriority - y.depthPriority;
	}
}
