/*
 * Holds one GDS_GachaActorList row and prints ID, ListID and Actor, comma-separated.
 */
namespace GDS_ClientDefine
{
	public class GDS_GachaActorList
	{
		public int ID;
		public int ListID;
		public int Actor;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+ListID.ToString()+","+this.Actor.ToString();
		}
	} 
}
