/*
 * A selectable member row in the siege member picker, showing either the grade block or the
 * contribution block. Init stores the member and a callback. Each click flips the check mark and
 * reports the new state, with the member's account serial, to the callback.
 */
using System;
using UnityEngine;

public class GuildSiegeMemberListItem : MonoBehaviour 
{
    public GuildMemberUI memberUI;
    public GameObject gradeObj;
    public GameObject contributeObj;
    public GameObject checkObj;

    /// <summary>
    /// Called with the new selection and the account serial on each click; when null, clicks only
    /// toggle the mark.
    /// </summary>
    private Action<bool, ulong> _eventSelectMember;
    private GuildMember _guildMember;

    public void Init(GuildMember _guild_member, bool _is_select
        , Action<bool, ulong> _func, bool _is_grade_type = true)
    {
        _eventSelectMember = _func;
        _guildMember = _guild_member;

        UIMgr.SetActive(gradeObj, _is_grade_type);
        UIMgr.SetActive(contributeObj, !_is_grade_type);

        if (null != memberUI)
        {
            memberUI.Init(_guild_member);
        }
        SetActiveCheck(_is_select);
    }

    public void OnClickSelect()
    {
        // The new state is the opposite of what the check mark shows now, so the mark itself holds
        // the selection.
        bool select = !checkObj.activeSelf;

        if (null != checkObj)
        {
            SetActiveCheck(select);
        }
        if (null != _guildMember && null != _eventSelectMember)
        {
            _eventSelectMember(select, _guildMember.accountSerialID);
        }
    }
    private void SetActiveCheck(bool _isActive)
    {
        UIMgr.SetActive(checkObj, _isActive);
    }
}
