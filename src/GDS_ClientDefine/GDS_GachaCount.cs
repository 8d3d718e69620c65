/*
 * Holds only an ID. GetDebugString returns that ID as plain text.
 */
namespace GDS_ClientDefine
{
	public class GDS_GachaCount
	{
		public int ID;
		
		public string GetDebugString()
		{
			return ID.ToString();
		}
	} 
}
