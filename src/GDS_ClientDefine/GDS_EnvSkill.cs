/*
 * Holds one GDS_EnvSkill record with two ability type/value pairs and renders all fourteen of its
 * values as one comma-separated debug line.
 */
namespace GDS_ClientDefine
{
	public class GDS_EnvSkill
	{
		public int ID;
		public string InName;
		public GDE_SkillResultType SkillResultType;
		public float SkillParam1;
		public GDE_AffectType AffectType;
		public GDE_ConditionType AffectConditionType;
		public float AffectCondition;
		public float Duration;
		/// <summary>
		/// AbilityType1/Ability1 and AbilityType2/Ability2 are printed as adjacent pairs, in that
		/// order.
		/// </summary>
		public GDE_AbilityType AbilityType1;
		public float Ability1;
		public GDE_AbilityType AbilityType2;
		public float Ability2;
		public string EffectName;
		public string IconPath;
		
		/// <summary>
		/// Throws NullReferenceException when InName, EffectName or IconPath is null. Floats such
		/// as Duration follow the current culture's number format.
		/// </summary>
		public string GetDebugString()
		{
			return ID.ToString()+","+InName.ToString()+","+SkillResultType.ToString()+","+SkillParam1.ToString()+","+AffectType.ToString()+","+AffectConditionType.ToString()+","+AffectCondition.ToString()+","+Duration.ToString()+","+AbilityType1.ToString()+","+Ability1.ToString()+","+AbilityType2.ToString()+","+Ability2.ToString()+","+EffectName.ToString()+","+IconPath.ToString();
		}
	} 
}
