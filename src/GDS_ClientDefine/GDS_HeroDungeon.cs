/*
 * Holds one GDS_HeroDungeon record, including an ActorFragCountMin/ActorFragCountMax pair and
 * LimitCount, and prints its ten values as a comma-separated debug line.
 */
namespace GDS_ClientDefine
{
	public class GDS_HeroDungeon
	{
		public int ID;
		public string InName;
		public int DiscoveryGroup;
		public int DifficultyGroup;
		public GDE_DifficultyType DifficultyType;
		public int Map1;
		public int ActorFrag;
		public int ActorFragCountMin;
		public int ActorFragCountMax;
		public int LimitCount;
		
		/// <summary>
		/// An unassigned InName throws NullReferenceException here. The min and max fragment counts
		/// print side by side as positions 8 and 9.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+DiscoveryGroup.ToString()+","+DifficultyGroup.ToString()+","+DifficultyType.ToString()+","+Map1.ToString()+","+ActorFrag.ToString()+","+ActorFragCountMin.ToString()+","+ActorFragCountMax.ToString()+","+LimitCount.ToString();
		}
	} 
}
