/*
 * Holds one GDS_Map record: entry and clear stamina, BGM, first-clear reward, rune, gold and list
 * rewards, cartoon names and limits. It prints all twenty-eight values as one comma-separated
 * line.
 */
namespace GDS_ClientDefine
{
	public class GDS_Map
	{
		public int ID;
		public string InName;
		public GDE_MapType MapType;
		public GDE_DifficultyType DifficultyType;
		public int EnterStamina;
		public int ClearStamina;
		public string Map_BGM;
		public int EnvMapID;
		public GDE_RewardType FirstClearRewardType;
		public int FirstClearRewardID;
		public int FirstClearRewardCount;
		/// <summary>
		/// This is a bool, so GetDebugString prints it as True or False rather than 1 or 0.
		/// </summary>
		public bool RewardRuneRandom;
		public int RewardRuneID1;
		public int RewardRuneID2;
		public int RewardExp;
		public int RewardGold;
		/// <summary>
		/// RewardMinExtraGold and RewardMaxExtraGold are independent ints that print next to each
		/// other as positions 17 and 18.
		/// </summary>
		public int RewardMinExtraGold;
		public int RewardMaxExtraGold;
		public int RewardRuneList;
		public int RewardItemList;
		public int RewardActorList;
		public string CartoonStart;
		public string CartoonEnd;
		public int LimitTimeForStar;
		public int AdjustBattlePower;
		public int MaxStageCount;
		public GDE_ActorElement ActorElementType;
		public GDE_ActorClass ActorClassType;
		
		/// <summary>
		/// InName, Map_BGM, CartoonStart and CartoonEnd are dereferenced, so each must be assigned
		/// first or NullReferenceException is thrown. RewardRuneRandom is the twelfth value and
		/// ActorClassType the last.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+MapType.ToString()+","+DifficultyType.ToString()+","+EnterStamina.ToString()+","+ClearStamina.ToString()+","+Map_BGM.ToString()+","+EnvMapID.ToString()+","+FirstClearRewardType.ToString()+","+FirstClearRewardID.ToString()+","+FirstClearRewardCount.ToString()+","+RewardRuneRandom.ToString()+","+RewardRuneID1.ToString()+","+RewardRuneID2.ToString()+","+RewardExp.ToString()+","+RewardGold.ToString()+","+RewardMinExtraGold.ToString()+","+RewardMaxExtraGold.ToString()+","+RewardRuneList.ToString()+","+RewardItemList.ToString()+","+RewardActorList.ToString()+","+CartoonStart.ToString()+","+CartoonEnd.ToString()+","+LimitTimeForStar.ToString()+","+AdjustBattlePower.ToString()+","+MaxStageCount.ToString()+","+ActorElementType.ToString()+","+ActorClassType.ToString();
		}
	} 
}
