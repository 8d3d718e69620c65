/*
 * Holds one GDS_GachaItem record with five grade list fields. Its debug line is ID, then
 * Grade1List through Grade5List.
 */
namespace GDS_ClientDefine
{
	public class GDS_GachaItem
	{
		public int ID;
		public int Grade1List;
		public int Grade2List;
		public int Grade3List;
		public int Grade4List;
		public int Grade5List;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+Grade1List.ToString()+","+Grade2List.ToString()+","+Grade3List.ToString()+","+Grade4List.ToString()+","+Grade5List.ToString();
		}
	} 
}
