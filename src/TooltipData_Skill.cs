/*
 * Holds skill tooltip values taken from a skill sheet row together with its activation state.
 * SetData turns the power into a percent string and derives the lock and type flags from the
 * activation, leader and transform arguments. A null row only logs in debug builds.
 */
using UnityEngine;

/// <summary>
/// Skill 툴팁 전용 Data 값을 포함하는 컴포넌트
/// </summary>
[AddComponentMenu("M3/Tooltip/Data/Skill")]
public class TooltipData_Skill : TooltipDataBase
{
    public int skillID { get; private set; }

    public string iconPath { get; private set; }
    public string kSkillName { get; private set; }
    public string kSkillDesc { get; private set; }
    public string skillParam1 { get; private set; }///skillPower


    public bool bEnableActivated { get; private set; }

    public string activateParam1 { get; private set; }///permissinLevel
    public bool isLeaderSkill { get; private set; }
    public bool isTransSkill { get; private set; }      // 1차 변신
    public bool IsSecondTransSkill { get; private set; } // 2차 변신스킬


    public override TooltipType GetTooltipType()
    {
        return TooltipType.Skill;
    }

    public void SetData(GDS_ClientDefine.GDS_Skill _script, bool activated, int needActorGrade, bool _is_leader_skill = false, bool _is_trans_skill = false, bool _is_second_trans_skill = false)
    {
        if (null != _script)
        {
            skillID = _script.ID;
            iconPath = _script.IconPath;
            kSkillName = _script.InName;
            kSkillDesc = string.Format("{0}_tooltip", _script.InName);
            // The sheet value is a fraction, so 0.25 becomes 25 and then "25%".
            float powerValue = _script.SkillPower * 100.0f;
            skillParam1 = powerValue.ToString() + "%";
            // Leader and transform skills never show the activation requirement; any other skill
            // shows it while not activated.
            bEnableActivated = (true == _is_leader_skill || true == _is_trans_skill) ? false : !activated;
            activateParam1 = needActorGrade.ToString();
            // Only an unactivated leader skill is flagged, so an activated leader skill gives
            // false both here and for bEnableActivated.
            isLeaderSkill = (true == _is_leader_skill && false == activated);
            isTransSkill = (true == _is_trans_skill && false == activated);
            // Copied as given, without regard to activated.
            IsSecondTransSkill = _is_second_trans_skill;
        }
        else
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.LogError("invalid skillScript");
        }
    }
}

/// <summary>
/// The same skill data reported under the SkillClose tooltip type.
/// </summary>
public class TooltipData_SkillClose : TooltipData_Skill
{
    public override TooltipType GetTooltipType()
    {
        return TooltipType.SkillClose;
    }
}
