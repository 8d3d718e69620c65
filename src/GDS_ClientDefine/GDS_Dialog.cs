/*
 * Holds one GDS_Dialog record and formats its five values as a comma-separated debug string, with
 * DialogStr inserted unquoted.
 */
namespace GDS_ClientDefine
{
	public class GDS_Dialog
	{
		public int ID;
		public GDE_DialogType DialogType;
		public int DialogActorID;
		public string DialogStr;
		public int NextDialogID;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+DialogType.ToString()+","+DialogActorID.ToString()+","+DialogStr.ToString()+","+NextDialogID.ToString();
		}
	} 
}
