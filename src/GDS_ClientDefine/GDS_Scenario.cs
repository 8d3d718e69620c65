/*
 * Holds one GDS_Scenario record: world, difficulty, required team level and scenario, clear and
 * complete-clear reward pairs, ten map ID slots, and BGM and icon strings. It prints these as
 * twenty-three comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_Scenario
	{
		public int ID;
		public string InName;
		public string World;
		public GDE_DifficultyType DifficultyType;
		public int ReqTeamLevel;
		public int ReqScenario;
		public GDE_RewardType ClearRewardType;
		public int ClearReward;
		public GDE_RewardType CompleteClearRewardType;
		public int CompleteClearReward;
		/// <summary>
		/// MapID1 through MapID10 are fixed fields and print as positions 11 to 20.
		/// </summary>
		public int MapID1;
		public int MapID2;
		public int MapID3;
		public int MapID4;
		public int MapID5;
		public int MapID6;
		public int MapID7;
		public int MapID8;
		public int MapID9;
		public int MapID10;
		public bool AutoDfiiculty_Hell;
		public string Scenario_BGM;
		public string IconPath;
		
		/// <summary>
		/// Four strings (InName, World, Scenario_BGM, IconPath) are dereferenced, so any one still
		/// null throws NullReferenceException. AutoDfiiculty_Hell prints as True or False.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+World.ToString()+","+DifficultyType.ToString()+","+ReqTeamLevel.ToString()+","+ReqScenario.ToString()+","+ClearRewardType.ToString()+","+ClearReward.ToString()+","+CompleteClearRewardType.ToString()+","+CompleteClearReward.ToString()+","+MapID1.ToString()+","+MapID2.ToString()+","+MapID3.ToString()+","+MapID4.ToString()+","+MapID5.ToString()+","+MapID6.ToString()+","+MapID7.ToString()+","+MapID8.ToString()+","+MapID9.ToString()+","+MapID10.ToString()+","+AutoDfiiculty_Hell.ToString()+","+Scenario_BGM.ToString()+","+IconPath.ToString();
		}
	} 
}
