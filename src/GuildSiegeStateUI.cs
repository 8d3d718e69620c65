using UnityEngine;
using UnityEngine.UI;
public partial class GuildSiegeStateUI : MonoBehaviour
{
    // object
    public GameObject joinBtnObj;
    public GameObject cancleBtnObj;
    public GameObject startBtnObj;

    public GameObject noticeObj;

    /// <summary>
    /// The master registers or cancels; once registered and in match time anyone may start, or go
    /// back to the match under way. What a member may not do shows the notice instead.
    /// </summary>
    public void Init()
    {
        CloseObj();

        GWarSeasonInfo season = GuildWarMgr.Instance.seasonInfo;
        bool is_master = Helper_Guild.HasAuthority_ChangeOption();

        if (false == season.isRegister)
        {
            UIMgr.SetActive(is_master ? joinBtnObj : noticeObj, true);
        }
        else if (GuildWarMgr.Instance.curGWarInfo.IsAbleNextMatch() || GuildWarMgr.Instance.curGWarInfo.IsRunningWar())
        {
            UIMgr.SetActive(startBtnObj, true);
        }
        else
        {
            UIMgr.SetActive(is_master ? cancleBtnObj : noticeObj, true);
        }
    }

    public void OnClickJoin()
    {
        GuildWarMgr.Instance.TryGWarRegister(true);
    }

    public void OnClickCancle()
    {
        GuildWarMgr.Instance.TryGWarRegister(false);
    }

    /// <summary>
    /// The next match starts from the guilds that may be attacked; a match under way opens its
    /// battle (the siege window) again.
    /// </summary>
    public void OnClickStart()
    {
        if (GuildWarMgr.Instance.curGWarInfo.IsRunningWar())
            GuildWarMgr.Instance.TryGWarBattleInfo(GuildWarMgr.Instance.curGWarInfo.matchSerial);
        else
            GuildWarMgr.Instance.TryGWarMatchingList();
    }

    /// <summary>
    /// Re-initialises only on registration or defense entry count changes; other season updates are
    /// ignored.
    /// </summary>
    private void OnUpdatedSeasonInfo(GWarSeasonUpdate _update_type)
    {
        switch (_update_type)
        {
            case GWarSeasonUpdate.Register:
            case GWarSeasonUpdate.DefenseEntryCount:
                Init();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides every state button and the notice before Init shows the ones that apply.
    /// </summary>
    private void CloseObj()
    {
        UIMgr.SetActive(joinBtnObj, false);
        UIMgr.SetActive(cancleBtnObj, false);
        UIMgr.SetActive(startBtnObj, false);

        UIMgr.SetActive(noticeObj, false);
    }

    private void OnEnable()
    {
        GuildWarMgr.eventUpdatedSeasonInfo += OnUpdatedSeasonInfo;
    }

    private void OnDisable()
    {
        GuildWarMgr.eventUpdatedSeasonInfo -= OnUpdatedSeasonInfo;
    }
}
