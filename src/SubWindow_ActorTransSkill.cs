/*
 * Shows the currently selected hero as it was before and after its last transcendence. It also
 * shows the skill tied to the current transcendence count, with a matching description. Everything
 * is read from ActorDataMgr's selected hero when the window opens.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public partial class SubWindow_ActorTransSkill : SubWindow
{
    public ActorSlotUI      beforeActorSlot;
    public ActorSlotUI      afterActorSlot;
    public LobbyTransSkillSlot transSkillSlot;
    public LocalizeString   descText;

    #region SubWindow
    protected override SubWindowType GetWindowType()
    {
        return SubWindowType.actorTransSkill;
    }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        Init();

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        yield return null;
    }
    #endregion

    /// <summary>
    /// Counts 1 and 3 pick the new-skill text, counts 2 and 4 pick the upgrade text, and any other
    /// count gives an empty key.
    /// </summary>
    private string GetSkillDesc(int _trans_count)
    {
        switch (_trans_count)
        {
            case 1:
            case 3:
                return "ui_trans_success_skill_desc";
            case 2:
            case 4:
                return "ui_trans_success_skill_upgrade_desc";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// The selected hero before and after its last transcendence, and the skill that brought.
    /// </summary>
    private void Init()
    {
        ActorData actor_data = ActorDataMgr.Instance.selectedActorData;
        if (null == actor_data || null == actor_data.actorScript)
            return;

        // The before slot shows the same hero with one transcendence fewer, so a count of 2 shows
        // 1.
        if (null != beforeActorSlot)
            beforeActorSlot.Init(actor_data.actorScript, actor_data.actorLevel, actor_data.actorMaxLevel, actor_data.transCount - 1, actor_data.leaderSkill, actor_data.awakenLevel);

        if (null != afterActorSlot)
            afterActorSlot.Init(actor_data);

        // The skill is looked up from the hero script and the current count. If no sheet row is
        // found, skill is null; the slot still receives it and the text gets an empty name.
        GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(Helper_Actor.GetTransSkillID(actor_data.actorScript, actor_data.transCount));
        if (null != transSkillSlot)
            transSkillSlot.Init(skill, true, actor_data.actorGrade, true, false, true, false);

        // the text names the skill ({param 1})
        if (null != descText)
            descText.SetLocaleKey(GetSkillDesc(actor_data.transCount), (null != skill) ? LocalizeMgr.GetLocalizeString(skill.InName) : string.Empty);
    }
}
