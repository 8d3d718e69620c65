/*
 * Holds one GDS_BattleEvent record. GetDebugString writes its ten values from ID to CombatEnd,
 * separated by commas with no spaces.
 */
namespace GDS_ClientDefine
{
	public class GDS_BattleEvent
	{
		public int ID;
		public int EventID;
		public int ConditionTime;
		public int ConditionNod;
		public GDE_GenActorType GenActorType;
		public int ActorID;
		public int ActorLevel;
		public int PosIndex;
		public int DialogID;
		public GDE_CombatResultType CombatEnd;
		
		/// <summary>
		/// The output carries no field names, so a reader must match each value to its field by
		/// declared order.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+EventID.ToString()+","+ConditionTime.ToString()+","+ConditionNod.ToString()+","+GenActorType.ToString()+","+ActorID.ToString()+","+ActorLevel.ToString()+","+PosIndex.ToString()+","+DialogID.ToString()+","+CombatEnd.ToString();
		}
	} 
}
