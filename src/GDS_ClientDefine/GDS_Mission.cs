/*
 * Holds one GDS_Mission record with day type, mission type, TeamLevel and Count ints, and a clear
 * reward triple. It prints these as nine comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_Mission
	{
		public int ID;
		public string InName;
		public GDE_MissionDayType MissionDayType;
		public GDE_MissionType MissionType;
		public int TeamLevel;
		public int Count;
		public GDE_RewardType ClearRewardType;
		public int ClearReward;
		public int ClearRewardCount;
		
		/// <summary>
		/// InName must be non-null before this is called.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+MissionDayType.ToString()+","+MissionType.ToString()+","+TeamLevel.ToString()+","+Count.ToString()+","+ClearRewardType.ToString()+","+ClearReward.ToString()+","+ClearRewardCount.ToString();
		}
	} 
}
