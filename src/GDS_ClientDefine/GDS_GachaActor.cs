/*
 * Holds one GDS_GachaActor record with six grade list ints. It prints ID followed by Grade1List
 * through Grade6List, comma-separated.
 */
namespace GDS_ClientDefine
{
	public class GDS_GachaActor
	{
		public int ID;
		public int Grade1List;
		public int Grade2List;
		public int Grade3List;
		public int Grade4List;
		public int Grade5List;
		public int Grade6List;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+Grade1List.ToString()+","+Grade2List.ToString()+","+Grade3List.ToString()+","+Grade4List.ToString()+","+Grade5List.ToString()+","+Grade6List.ToString();
		}
	} 
}
