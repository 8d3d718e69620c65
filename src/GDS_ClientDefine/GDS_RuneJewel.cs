/*
 * Holds one GDS_RuneJewel record, typed by a GDE_ItemType field, and prints its six values. InName
 * and IconPath must be non-null.
 */
namespace GDS_ClientDefine
{
	public class GDS_RuneJewel
	{
		public int ID;
		public string InName;
		public GDE_ItemType ItemType;
		public int Grade;
		public int Param;
		public string IconPath;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+ItemType.ToString()+","+Grade.ToString()+","+Param.ToString()+","+IconPath.ToString();
		}
	} 
}
