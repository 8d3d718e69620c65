/*
 * Holds one GDS_Mail record and prints ID, MailType and Icon. Icon must be non-null.
 */
namespace GDS_ClientDefine
{
	public class GDS_Mail
	{
		public int ID;
		public GDE_MailType MailType;
		public string Icon;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+MailType.ToString()+","+Icon.ToString();
		}
	} 
}
