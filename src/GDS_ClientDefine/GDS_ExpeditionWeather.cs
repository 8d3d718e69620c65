/*
 * Holds one GDS_ExpeditionWeather record of two ability type/value pairs and prints its six
 * values, comma-separated, for debugging.
 */
namespace GDS_ClientDefine
{
	public class GDS_ExpeditionWeather
	{
		public int ID;
		public string InName;
		public GDE_AbilityType AbilityType1;
		public float Ability1;
		public GDE_AbilityType AbilityType2;
		public float Ability2;
		
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+AbilityType1.ToString()+","+Ability1.ToString()+","+AbilityType2.ToString()+","+Ability2.ToString();
		}
	} 
}
