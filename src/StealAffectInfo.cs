/*
 * Snapshots an affect's attack info together with its skill and affect scripts in one holder.
 */
using UnityEngine;
using GDS_ClientDefine;

public class StealAffectInfo
{

    public StealAffectInfo()
    {
    }

    public AttackInfoAffect AttackInfo { get; private set; }
    public GDS_Skill Skill_script { get; private set; }
    public GDS_SkillAffect Affect_script { get; private set; }
    public void SetInfo(AttackInfoAffect _attackInfo)
    {
        // A null argument leaves the previously stored values untouched.
        if (_attackInfo != null)
        {
            AttackInfo = _attackInfo;
            Skill_script = AttackInfo.skillScript;
            Affect_script = AttackInfo.affectScript;
        }
    }
}
