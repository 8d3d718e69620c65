/*
 * Holds one GDS_ExpeditionStage record (map, stage, rewards, two EnvSkill IDs and level/power
 * averages) and formats its seventeen values as one comma-separated line.
 */
namespace GDS_ClientDefine
{
	public class GDS_ExpeditionStage
	{
		public int ID;
		public string InName;
		public GDE_ExpeditionMapType MapType;
		public int MapID;
		public int StageID;
		public int RewardGold;
		public int RewardSupplyID;
		public int RewardSupplyCount;
		public GDE_RewardType RewardTreasureType;
		public int RewardTreasure;
		public int EnvSkillDelay;
		public int EnvSkill1;
		public int EnvSkill2;
		public float AvgLevelDiff;
		public float AvgLevelRange;
		public float AvgPowerDiff;
		public float AvgPowerRange;
		
		/// <summary>
		/// Values appear in declaration order, so RewardTreasureType is the ninth value and
		/// AvgPowerRange the last. A null InName makes this throw NullReferenceException.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+MapType.ToString()+","+MapID.ToString()+","+StageID.ToString()+","+RewardGold.ToString()+","+RewardSupplyID.ToString()+","+RewardSupplyCount.ToString()+","+RewardTreasureType.ToString()+","+RewardTreasure.ToString()+","+EnvSkillDelay.ToString()+","+EnvSkill1.ToString()+","+EnvSkill2.ToString()+","+AvgLevelDiff.ToString()+","+AvgLevelRange.ToString()+","+AvgPowerDiff.ToString()+","+AvgPowerRange.ToString();
		}
	} 
}
