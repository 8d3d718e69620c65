/*
 * Holds one GDS_SpecialSkill record with BundleID, an ActionType string, RatioPower and PlaySpeed
 * floats, and BG_Change. It prints these comma-separated, and both strings must be non-null.
 */
namespace GDS_ClientDefine
{
	public class GDS_SpecialSkill
	{
		public int ID;
		public int BundleID;
		public string ActionType;
		public float RatioPower;
		public float PlaySpeed;
		public string BG_Change;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+BundleID.ToString()+","+ActionType.ToString()+","+RatioPower.ToString()+","+PlaySpeed.ToString()+","+BG_Change.ToString();
		}
	} 
}
