/*
 * Holds one GDS_ItemRandomCombine row and prints ID, GradeGroup and Item, comma-separated.
 */
namespace GDS_ClientDefine
{
	public class GDS_ItemRandomCombine
	{
		public int ID;
		public int GradeGroup;
		public int Item;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+GradeGroup.ToString()+","+Item.ToString();
		}
	} 
}
