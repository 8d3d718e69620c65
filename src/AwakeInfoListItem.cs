/*
 * One selectable awake skill in an awake info list. It shows the skill slot and texts, and when
 * checked it reports its skillID to the owner through eventSelectAwakeSkill.
 */
using UnityEngine;

using ProtoDefine;
using System;

public class AwakeInfoListItem : MonoBehaviour
{
    public LobbySkillSlot skillSlot;
    public LocalizeString awakeTitleText;
    public LocalizeString awakeDescText;
    public GameObject checkImage;

    public Action<int> eventSelectAwakeSkill;

    private int _awakeID = -1;
    public int skillID
    {
        get;
        set;
    }

    /// <summary>
    /// Only turning the check on raises the callback. Turning it off, including on disable, stays
    /// silent.
    /// </summary>
    public void SetActiveCheckImage(bool _active)
    {
        if(null != checkImage)
        {
            checkImage.SetActive(_active);

            if(_active &&
                null != eventSelectAwakeSkill)
            {
                eventSelectAwakeSkill(skillID);
            }
        }
    }

    public void SetActive(bool _active)
    {
        UIMgr.SetActive(gameObject, _active);
    }
    
    private void OnDisable()
    {
        SetActiveCheckImage(false);
    }
}
