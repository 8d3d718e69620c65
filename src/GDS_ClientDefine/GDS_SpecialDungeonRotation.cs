/*
 * Holds one GDS_SpecialDungeonRotation record of six Dungeon ID slots. It prints ID followed by
 * Dungeon1 through Dungeon6, comma-separated.
 */
namespace GDS_ClientDefine
{
	public class GDS_SpecialDungeonRotation
	{
		public int ID;
		public int Dungeon1;
		public int Dungeon2;
		public int Dungeon3;
		public int Dungeon4;
		public int Dungeon5;
		public int Dungeon6;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+Dungeon1.ToString()+","+Dungeon2.ToString()+","+Dungeon3.ToString()+","+Dungeon4.ToString()+","+Dungeon5.ToString()+","+Dungeon6.ToString();
		}
	} 
}
