/*
 * Holds one GDS_RuneSet record of two passive skill IDs and an icon path, printed as four
 * comma-separated values.
 */
namespace GDS_ClientDefine
{
	public class GDS_RuneSet
	{
		public int ID;
		public int Set2PassiveSkill;
		public int Set4PassiveSkill;
		public string IconPath;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+Set2PassiveSkill.ToString()+","+Set4PassiveSkill.ToString()+","+IconPath.ToString();
		}
	} 
}
