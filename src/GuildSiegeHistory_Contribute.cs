/*
 * Shows my guild's members ranked by siege contribution. The list is rebuilt on enable and
 * whenever the guild manager reports a member-list change. Each rebuild resizes the scroll view
 * and toggles the empty message, and rows fill through the callback bound in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
public partial class GuildSiegeHistory_Contribute : MonoBehaviour
{
    #region Serialize field: 
    [SerializeField]
    public GameObject emptyMsg;
    [SerializeField]
    public ScrollContent_GuildSiegeContributeListItem scrollContent;    // scroll view content
    #endregion

    // prev data
    private int _defaultDontribute;
    private List<GuildMember> _guildmemberList = new List<GuildMember>();

    private void OnScrollUpdateListItem(int _item_index, GuildSiegeContributeListItem _instance)
    {
        if (null != _guildmemberList && 0 <= _item_index && _item_index < _guildmemberList.Count)
        {
            // Every row gets the same reference value along with its rank index and member.
            _instance.Init(
                _item_index,
                _guildmemberList[_item_index],
                _defaultDontribute
                );
        }
    }

    private void OnEnable()
    {
        // Rebuilt before subscribing, so the list is current even if no update event arrives.
        UpdateMemberList();
        GuildMgr.eventUpdatedMyGuildInfo += OnUpdatedMyGuildInfo;
    }

    /// <summary>
    /// My guild's members by this week's contribution, most first; the top one sets the full bar.
    /// </summary>
    private void InitGuildMemberList()
    {
        _guildmemberList.Clear();

        MyGuildInfo my_guild = GuildMgr.Instance.myGuildInfo;
        if (null != my_guild)
        {
            // Members are copied out of the guild's collection, so sorting leaves it untouched;
            // with points 500, 300 and 0, the reference value is 500.
            _guildmemberList.AddRange(my_guild.members.Values);
            _guildmemberList.Sort(GuildMemberComparer.Instance.GetComparer(GuildMemberAlignType.ContributionDesc));
        }

        _defaultDontribute = (0 < _guildmemberList.Count) ? _guildmemberList[0].guildwarPoint : 0;
    }

    private void OnDisable()
    {
        GuildMgr.eventUpdatedMyGuildInfo -= OnUpdatedMyGuildInfo;
    }

    private void SetEmptyMsg(int _data_count)
    {
        if (null != emptyMsg)
        {
            bool isEmpty = (0 == _data_count);
            UIMgr.SetActive(emptyMsg, isEmpty);
        }
    }

    private void OnUpdatedMyGuildInfo(UpdateGuildInfoType _update_type)
    {
        // Other kinds of guild info update leave the list alone.
        if (UpdateGuildInfoType.GuildMembers == _update_type)
        {
            UpdateMemberList();
        }
    }

    private void UpdateMemberList()
    {
        InitGuildMemberList();

        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(_guildmemberList.Count);
        }

        SetEmptyMsg(_guildmemberList.Count);
    }

    private void Awake()
    {
        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateListItem;
        }
    }
}
