/*
 * Holds one GDS_GachaMultipleActor record and prints its four int values, ID first, separated by
 * commas.
 */
namespace GDS_ClientDefine
{
	public class GDS_GachaMultipleActor
	{
		public int ID;
		public int GachaActorID;
		public int GachaActorCount;
		public int BonusGachaActorID;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+GachaActorID.ToString()+","+GachaActorCount.ToString()+","+BonusGachaActorID.ToString();
		}
	} 
}
