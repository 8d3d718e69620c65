/*
 * Holds one GDS_Collection_Hero record. GetDebugString returns ID, Group_Number, CollectionType
 * and Collection_ActorID joined by commas.
 */
namespace GDS_ClientDefine
{
	public class GDS_Collection_Hero
	{
		public int ID;
		public int Group_Number;
		public GDE_CollectionType CollectionType;
		public int Collection_ActorID;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+Group_Number.ToString()+","+CollectionType.ToString()+","+Collection_ActorID.ToString();
		}
	} 
}
