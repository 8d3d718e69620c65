/*
 * Holds one GDS_SummonActorGroup row and prints ID, ActorGrade and Actor, comma-separated.
 */
namespace GDS_ClientDefine
{
	public class GDS_SummonActorGroup
	{
		public int ID;
		public int ActorGrade;
		public int Actor;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+ActorGrade.ToString()+","+this.Actor.ToString();
		}
	} 
}
