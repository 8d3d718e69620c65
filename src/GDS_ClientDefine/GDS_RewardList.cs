/*
 * Holds one GDS_RewardList row of ListID, RewardType, Reward and Count, printed after ID as five
 * comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_RewardList
	{
		public int ID;
		public int ListID;
		public GDE_RewardType RewardType;
		public int Reward;
		public int Count;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+ListID.ToString()+","+RewardType.ToString()+","+Reward.ToString()+","+Count.ToString();
		}
	} 
}
