/*
 * Shows the top ranking list of one arena type in a recycling scroll view. The chosen toggle type
 * picks one of four battle handlers. SetRankList takes that handler's cached ranking list and
 * shows it at once, hooks that handler's ranking event and asks for the current season's ranking.
 * When the event fires, SetUpdateRankList resizes the scroll view and OnScrollUpdateListItem fills
 * each visible row from the stored list. SetInit must run first, since it hooks the row callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public partial class ArenaRankGroupUI : MonoBehaviour 
{
    public ScrollContent_ArenaRankListItem scrollContent;
    public LocalizeString nothingText;

    /// <summary>
    /// The arena tab last chosen; SetRankList reads it to pick the handler and its event.
    /// </summary>
    eToggleRankType _eCurToggleType;
    List<ArenaRankingListData> _listCurData = new List<ArenaRankingListData>();


    public void SetInit()
    {
        if (scrollContent != null)
        {
            // Rows are filled only through this callback, so nothing is drawn before SetInit.
            scrollContent.eventItemUpdate = OnScrollUpdateListItem;
        }

        TryUpdateRankList(eToggleRankType.TRT_SINGLE);
    }

    public void SetClose()
    {
        if (scrollContent != null)
        {
            scrollContent.eventItemUpdate = null;
        }
    }

    public void SetScrollViewInit()
    {
        if (scrollContent == null)
            return;
        RectTransform scrollViewTransform = scrollContent.gameObject.GetComponent<RectTransform>();
        if (scrollViewTransform == null)
            return;

        scrollViewTransform.anchoredPosition = Vector2.zero;
    }

    public void TryUpdateRankList(eToggleRankType toggleType)
    {
        _eCurToggleType = toggleType;
        SetRankList();
    }

    public void SetUpdateRankList(List<ArenaRankingListData> listRankigData)
    {
        if (_listCurData == null)
            return;

        // Only the count comes from the received list; rows are drawn from _listCurData, the
        // handler's list taken in SetRankList.
        scrollContent.TryListUpdate(listRankigData.Count);
    }

    void OnScrollUpdateListItem(int _item_index, ArenaRankListItem _instance)
    {
        // Out-of-range indices are skipped, so a count larger than _listCurData leaves the extra
        // rows as they were.
        if(_listCurData != null && _item_index >= 0 && _item_index < _listCurData.Count)
        {
            _instance.Init(_listCurData[_item_index]);            
        }
    }

    static GDE_MapType GetMapType(eToggleRankType _type)
    {
        switch (_type)
        {
            case eToggleRankType.TRT_TEAM:  return GDE_MapType.TeamArena;
            case eToggleRankType.TRT_MINER: return GDE_MapType.ArenaMinor;
            case eToggleRankType.TRT_WORLD: return GDE_MapType.ArenaWorld;
            // TRT_SINGLE and any value not listed fall back to the single arena map.
            default:                        return GDE_MapType.Arena;
        }
    }

    /// <summary>
    /// 고른 아레나의 이번 시즌 순위: 가진 목록을 보이고 새로 묻는다 (응답은 SetUpdateRankList로).
    /// </summary>
    void SetRankList()
    {
        // All four events are dropped first, so after a tab switch only the chosen arena's event
        // stays hooked to this view.
        BattleHandle_Arena.eventTopRankingList -= SetUpdateRankList;
        BattleHandle_ArenaMinor.eventTopRankingList -= SetUpdateRankList;
        BattleHandle_TeamArena.eventTopRankingList -= SetUpdateRankList;
        BattleHandle_WorldTeamArena.eventTopRankingList -= SetUpdateRankList;

        GDE_MapType mapType = GetMapType(_eCurToggleType);
        switch (mapType)
        {
            case GDE_MapType.TeamArena:
                _listCurData = ((BattleHandle_TeamArena)BattleHandle.GetBattleHandler(mapType)).topRankingList;
                BattleHandle_TeamArena.eventTopRankingList += SetUpdateRankList;
                break;
            case GDE_MapType.ArenaMinor:
                _listCurData = ((BattleHandle_ArenaMinor)BattleHandle.GetBattleHandler(mapType)).topRankingList;
                BattleHandle_ArenaMinor.eventTopRankingList += SetUpdateRankList;
                break;
            case GDE_MapType.ArenaWorld:
                _listCurData = ((BattleHandle_WorldTeamArena)BattleHandle.GetBattleHandler(mapType)).topRankingList;
                BattleHandle_WorldTeamArena.eventTopRankingList += SetUpdateRankList;
                break;
            default:
                _listCurData = ((BattleHandle_Arena)BattleHandle.GetBattleHandler(mapType)).topRankingList;
                BattleHandle_Arena.eventTopRankingList += SetUpdateRankList;
                break;
        }

        // The cached list is shown before the request so the last known result appears at once; an
        // empty list turns on the nothing text.
        SetUpdateRankList(_listCurData);
        if (null != nothingText)
            UIMgr.SetActive(nothingText.gameObject, 0 == _listCurData.Count);

        ArenaDataMgr.Instance.TryRankingList(mapType, ArenaSeasonType.Current);
    }
}
