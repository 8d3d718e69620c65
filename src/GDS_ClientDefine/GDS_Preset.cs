/*
 * Holds one GDS_Preset row whose ObjectType reuses GDE_RewardType, and prints its four values
 * comma-separated.
 */
namespace GDS_ClientDefine
{
	public class GDS_Preset
	{
		public int ID;
		public GDE_RewardType ObjectType;
		public int ObjectID;
		public int ObjectValue;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+ObjectType.ToString()+","+ObjectID.ToString()+","+ObjectValue.ToString();
		}
	} 
}
