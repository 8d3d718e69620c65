/*
 * Orders actors by ascending actorLevel for sorting; a null actor sorts before any non-null one,
 * and two nulls compare equal.
 */
using System;
using System.Collections.Generic;

public sealed class ActorComparer_SortLevel : IComparer<ActorData>
{
	public int Compare(ActorData left, ActorData right)
	{
		if (left == null)
		{
			if (right != null)
			{
				return -1;
			}
		}
		else
		{
			if (right == null)
			{
				return 1;
			}

			return left.actorLevel.CompareTo(right.actorLevel);
		}

		return 0;
	}
}
