/*
 * Holds one GDS_Check_Attendance record and formats its four values as one comma-separated debug
 * line.
 */
namespace GDS_ClientDefine
{
	public class GDS_Check_Attendance
	{
		public int ID;
		public string InName;
		public GDE_RewardType RewardType;
		public int Reward;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+RewardType.ToString()+","+Reward.ToString();
		}
	} 
}
