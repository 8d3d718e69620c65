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
    /// Trans counts 1 and 3 give the new-skill text, 2 and 4 the upgrade text, and any other count
    /// gives an empty key.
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
}
