/*
 * Holds one GDS_SpecialDungeon record with group, difficulty, a dungeon token reward, two map IDs,
 * five DropRune slots and two icon paths. It prints these as fourteen comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_SpecialDungeon
	{
		public int ID;
		public string InName;
		public int GroupID;
		public GDE_DifficultyType DifficultyType;
		public int ClearRewardDungeonToken;
		public int Map1;
		public int Map2;
		public int DropRune1;
		public int DropRune2;
		public int DropRune3;
		public int DropRune4;
		public int DropRune5;
		public string IconPath;
		public string SlotIconPath;
		
		/// <summary>
		/// InName, IconPath and SlotIconPath must each be non-null, or this throws
		/// NullReferenceException.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+GroupID.ToString()+","+DifficultyType.ToString()+","+ClearRewardDungeonToken.ToString()+","+Map1.ToString()+","+Map2.ToString()+","+DropRune1.ToString()+","+DropRune2.ToString()+","+DropRune3.ToString()+","+DropRune4.ToString()+","+DropRune5.ToString()+","+IconPath.ToString()+","+SlotIconPath.ToString();
		}
	} 
}
