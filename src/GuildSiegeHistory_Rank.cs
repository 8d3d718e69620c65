/*
 * Shows the guild siege ranking for the current or last season, chosen by a toggle, with my
 * guild's row pinned apart and an empty message when the list has no entries. Enabling subscribes
 * to the toggle and rank-list events, selects the first toggle and requests the current season.
 * The scroll list pulls rows from _rankDataList through OnScrollUpdateListItem, hooked in Awake.
 * Each refresh rereads the chosen season's list from GuildWarMgr, so a rank-list update redraws
 * whichever season is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class GuildSiegeHistory_Rank : MonoBehaviour 
{
    public GuildSiegeSeasonTimer seasonTimer;

	public GameObject emptyMsg;

	public ToggleGroupUI toggleGroup;
	public GuildSiegeRankListItem myRanking;
	public ScrollContent_GuildSiegeRankListItem scrollContent;

	private List<GWarGuildInfo> _rankDataList;
	
	private enum SeasonType
	{
		Cur,
		Last,
	}
	/// <summary>
	/// Decides which GuildWarMgr list TryListUpate reads.
	/// </summary>
	private SeasonType _seasonType;
	#region Event

	private void OnUpdatedSiegeRankList()
	{
		TryListUpate();
	}
	#endregion

	private void Init()
	{
		if (null != toggleGroup)
		{
			toggleGroup.SetToggleOnIndex(0);
		}
		OnClickToggle(0, 0, toggleGroup);

		TryRank(SeasonType.Cur);

		if(null != seasonTimer)
		{
			seasonTimer.Init();
		}
    }
    /// <summary>
    /// Asks for the chosen season's ranking; the list redraws when it arrives.
    /// </summary>
    private void TryRank(SeasonType _season_type)
    {
        // The season is stored before drawing, so the list already held shows at once and is
        // redrawn by OnUpdatedSiegeRankList when the request answers.
        _seasonType = _season_type;
        TryListUpate();
        GuildWarMgr.Instance.TryGWarRankList(SeasonType.Last == _season_type);
    }

    /// <summary>
    /// Shows the chosen season's ranking and my guild's place in it.
    /// </summary>
    private void TryListUpate()
    {
        GuildWarMgr war = GuildWarMgr.Instance;
        // Last reads lastRankList and Cur reads rankList; both must be non-null, because Count is
        // read without a check.
        _rankDataList = (SeasonType.Last == _seasonType) ? war.lastRankList : war.rankList;

        if (null != scrollContent)
        {
            scrollContent.TryListUpdate(_rankDataList.Count);
        }
        SetEmptyMsg(_rankDataList.Count);

        if (null != myRanking)
        {
            MyGuildInfo my_guild = GuildMgr.Instance.myGuildInfo;
            // My guild is matched by guild serial; with no guild, or no match in the list, the
            // pinned row is hidden.
            GWarGuildInfo my_rank = (null != my_guild) ? _rankDataList.Find(guild => guild.guildSerial == my_guild.guildSerial) : null;
            UIMgr.SetActive(myRanking.gameObject, null != my_rank);
            if (null != my_rank)
            {
                myRanking.Init(my_rank);
            }
        }
    }

    private void SetEmptyMsg(int _data_count)
    {
        if (null != emptyMsg)
        {
            bool active = (0 == _data_count);
            UIMgr.SetActive(emptyMsg, active);
        }
    }
    private void OnScrollUpdateListItem(int _item_index, GuildSiegeRankListItem _instance)
    {
        // Indices outside the list leave the row as it was.
        if (null != _rankDataList && 0 <= _item_index && _item_index < _rankDataList.Count)
        {
            _instance.Init(_rankDataList[_item_index]);
        }
    }

	#region EventHandle
	private void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _groupUI)
    {
		if (_groupUI == toggleGroup)
		{
			// The toggle index maps onto SeasonType: 0 is Cur, 1 is Last.
			TryRank((SeasonType)_cur_index);
		}
    }
	#endregion
	#region MonoBehaviour function.

    private void OnEnable()
    {
		// Subscribed on enable and removed on disable, so a hidden panel gets no updates, and Init
		// runs again on each enable.
		ToggleGroupUI.eventClickToggle += OnClickToggle;
		GuildWarMgr.eventUpdatedSiegeRankList += OnUpdatedSiegeRankList;

        Init();
    }
    private void OnDisable()
    {
		ToggleGroupUI.eventClickToggle -= OnClickToggle;		
		GuildWarMgr.eventUpdatedSiegeRankList -= OnUpdatedSiegeRankList;
    }
    private void Awake()
    {
        if (null != scrollContent)
        {
            // Set once in Awake so the scroll content can fill rows as it needs them.
            scrollContent.eventItemUpdate = OnScrollUpdateListItem;
        }
    }
	#endregion
}
