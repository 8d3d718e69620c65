/*
 * Orders DungeonData by ascending lEndTime, breaking ties by ascending iBossID, with null entries
 * placed before all non-null ones.
 */
using System.Collections.Generic;

public class HeroDungeonData_Time : IComparer<DungeonData>
{
	public int Compare(DungeonData left, DungeonData right)
	{
		if (null == left)
		{
			if (null != right) return -1;
		}
		else
		{
			if (null == right) return 1;

			int time_result = left.lEndTime.CompareTo(right.lEndTime);
			int stage_result = time_result == 0 ? left.iBossID.CompareTo(right.iBossID) : time_result;

			return stage_result;
		}

		return 0;
	}
}
