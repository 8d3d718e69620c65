/*
 * Holds one GDS_AbilityGroup record as public fields and renders it as a single comma-joined line
 * for debugging.
 */
namespace GDS_ClientDefine
{
	public class GDS_AbilityGroup
	{
		public int ID;
		public int Group;
		public GDE_AbilityType AbilityType;
		public float BaseAbility;
		public float BaseAbilityRange;
		public float IncAbililty;
		
		/// <summary>
		/// BaseAbility, BaseAbilityRange and IncAbililty are floats, so they are written in the
		/// current culture's number format.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+Group.ToString()+","+AbilityType.ToString()+","+BaseAbility.ToString()+","+BaseAbilityRange.ToString()+","+IncAbililty.ToString();
		}
	} 
}
