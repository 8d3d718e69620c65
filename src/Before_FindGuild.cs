/*
 * Guild search page for a player without a guild: it shows the guild the player has asked to join,
 * the guilds GuildMgr recommends and a name search. Init rebuilds in order: first the waiting
 * guild, then a local copy of the recommendations without that guild, then the list and the empty
 * message from that copy. Changes to the recommendation list or to the join-request state both
 * rerun Init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public partial class Before_FindGuild : MonoBehaviour
{
    private const int           MsgMaxLength = 26;
    public InputField           inputGuildName;
    public GuildRecommendListItem guildWaiting;

    public GameObject           emptyMessageObj;

    public ScrollContent_GuildRecommendListItem scrollContent;

    /// <summary>
    /// Recommended guilds keyed by guild serial and rebuilt by InitRecommandGuild. List indices
    /// count along its Values.
    /// </summary>
    private Dictionary<ulong, GuildInfo> _recommandGuildDic = new Dictionary<ulong, GuildInfo>();

    public void OnChangedRecommandGuildList()
    {
        Init();
    }

    public void Init()
    {
        SetWaitJoinAccept();

        InitRecommandGuild();

        UpdateList();
    }

    private void UpdateList()
    {
        // Counts the filtered copy, so a list holding only the waited-on guild still shows the
        // empty message.
        bool emptyMessageActive = (_recommandGuildDic.Count <= 0);

        SetActiveEmptyMsg(emptyMessageActive);

        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(_recommandGuildDic.Count);
        }
    }

    private void OnScrollUpdateListItem(int _item_index, GuildRecommendListItem _instance)
    {
        GuildInfo guildInfo = GetRecommandGuildInfo(_item_index);
        if (null != guildInfo)
        {
            _instance.Init(guildInfo, false);
            SetGuildMsg(guildInfo.introMsg, _instance);
        }
    }

    /// <summary>
    /// The guild my join request waits on, if any, shows above the list.
    /// </summary>
    private void SetWaitJoinAccept()
    {
        if (null == guildWaiting)
        {
            return;
        }

        GuildInfo waitGuild = GuildMgr.Instance.joinRequestGuildInfo;
        UIMgr.SetActive(guildWaiting.gameObject, null != waitGuild);
        if (null != waitGuild)
        {
            guildWaiting.Init(waitGuild, false);
            SetGuildMsg(waitGuild.introMsg, guildWaiting);
        }
    }

    /// <summary>
    /// Copies the manager's recommended guilds, leaving out the one already waited on.
    /// </summary>
    private void InitRecommandGuild()
    {
        // Example: the manager's list A(1), null, B(2), A(1), C(3) with a request waiting on
        // serial 2 leaves {1: A, 3: C}. Nulls, repeated serials and the waited-on guild are
        // skipped.
        _recommandGuildDic.Clear();

        GuildInfo waitGuild = GuildMgr.Instance.joinRequestGuildInfo;
        foreach (GuildInfo guild in GuildMgr.Instance.recommandGuildList)
        {
            if (null == guild || _recommandGuildDic.ContainsKey(guild.guildSerial))
            {
                continue;
            }
            if (null != waitGuild && waitGuild.guildSerial == guild.guildSerial)
            {
                continue;
            }
            _recommandGuildDic.Add(guild.guildSerial, guild);
        }
    }

    private void SetGuildMsg(string _intro_msg, GuildRecommendListItem _instance)
    {
        if (null != _instance)
        {
            _instance.SetGuildMessage(_intro_msg);
        }
    }

    private void OnChangedJoinAcceptState(GuildJoinAcceptState _state)
    {
        Init();
    }

    private void SetActiveEmptyMsg(bool _active)
    {
        if (null != emptyMessageObj)
        {
            UIMgr.SetActive(emptyMessageObj, _active);
        }
    }

    private GuildInfo GetRecommandGuildInfo(int _index)
    {
        if (IsValidRecommandDic())
        {
            // Returns null only when the copy is empty. The index comes from the scroll list,
            // which UpdateList sized to the same count.
            return _recommandGuildDic.Values.ElementAt(_index);
        }

        return null;
    }
    
    private bool IsValidRecommandDic()
    {
        return null != _recommandGuildDic && 0 < _recommandGuildDic.Count;
    }

    private void OnEnable()
    {
        // Subscribing before Init and the request means a reply that arrives at once still redraws
        // the page.
        GuildMgr.eventChangedRecommandGuildList += OnChangedRecommandGuildList;
        GuildMgr.eventChangedJoinAcceptState += OnChangedJoinAcceptState;

        Init();
        GuildMgr.Instance.TryGuildRecommandList();
    }

    /// <summary>
    /// Searches the typed guild name; the found guild opens in the guild info window.
    /// </summary>
    public void OnClickSearch()
    {
        string errLocalKey;
        // A missing input field searches with an empty string, and the validator decides whether
        // that passes.
        string guildName = (null != inputGuildName) ? inputGuildName.text : string.Empty;
        if (false == Helper_Guild.IsValid_SearchGuildName(guildName, out errLocalKey))
        {
            SystemMessageManager.Instance.ShowMessageBox(LocalizeMgr.GetLocalizeString(errLocalKey));
            return;
        }

        GuildMgr.Instance.TryGuildSearch(guildName);
    }

    private void OnDisable()
    {
        GuildMgr.eventChangedRecommandGuildList -= OnChangedRecommandGuildList;
        GuildMgr.eventChangedJoinAcceptState -= OnChangedJoinAcceptState;
    }

    private void Awake()
    {
        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateListItem;
        }
    }
}
