/*
 * Holds one GDS_Explore record: timing, rewards, required actor count, recommended power, classes
 * and elements, plus icon paths. GetDebugString prints all twenty-three values in declaration
 * order.
 */
namespace GDS_ClientDefine
{
	public class GDS_Explore
	{
		public int ID;
		public string InName;
		public GDE_RareType Rare_Type;
		public int ReqMap;
		public int ExploreTime;
		public int CoolTime;
		public string RewardInName;
		public string RewardIcon;
		public int RewardExp;
		public int RewardGold;
		public GDE_RewardType SuccessRewardType;
		public int SuccessReward;
		public int SuccessRewardCount;
		public int ReqActorCount;
		public int RecBattlePower;
		/// <summary>
		/// The three RecClass and three RecElement slots are separate fields and print as positions
		/// 16 to 21.
		/// </summary>
		public GDE_ActorClass RecClass1;
		public GDE_ActorClass RecClass2;
		public GDE_ActorClass RecClass3;
		public GDE_ActorElement RecElement1;
		public GDE_ActorElement RecElement2;
		public GDE_ActorElement RecElement3;
		public string ActorIconPath;
		public string MapIconPath;
		
		/// <summary>
		/// Five string fields (InName, RewardInName, RewardIcon, ActorIconPath, MapIconPath) are
		/// dereferenced here, so any one left null throws NullReferenceException.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+Rare_Type.ToString()+","+ReqMap.ToString()+","+ExploreTime.ToString()+","+CoolTime.ToString()+","+RewardInName.ToString()+","+RewardIcon.ToString()+","+RewardExp.ToString()+","+RewardGold.ToString()+","+SuccessRewardType.ToString()+","+SuccessReward.ToString()+","+SuccessRewardCount.ToString()+","+ReqActorCount.ToString()+","+RecBattlePower.ToString()+","+RecClass1.ToString()+","+RecClass2.ToString()+","+RecClass3.ToString()+","+RecElement1.ToString()+","+RecElement2.ToString()+","+RecElement3.ToString()+","+ActorIconPath.ToString()+","+MapIconPath.ToString();
		}
	} 
}
