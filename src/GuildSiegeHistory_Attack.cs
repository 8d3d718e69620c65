/*
 * Lists guild siege matches from one static data set, which a caller fills through SetData before
 * the object is enabled. On enable, the list is sorted by match serial and the scroll view is
 * sized; rows are filled through the callback bound in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildSiegeHistory_Attack : MonoBehaviour
{
    public struct HistoryLogData
    {
        public bool isAttack;       // true : 공격 | false : 방어
        public List<GWarMatchLogInfo> guildInfoList;

        public void SetData(bool _is_attack, List<GWarMatchLogInfo> _log_list)
        {
            guildInfoList = _log_list;
            isAttack = _is_attack;
        }
    }

    /// <summary>
    /// Static, so every instance, including the defense subclass, shares one data set; the attack
    /// flag travels with it to each row.
    /// </summary>
    public static HistoryLogData data;

    public GameObject emptyMsg;
    public ScrollContent_GuildSiegeBattleListItem scrollContent;    // scroll view content

    // method 

    #region Method private:
    private void OnScrollUpdateListItem(int _item_index, GuildSiegeBattleListItem _instance)
    {
        if (null == data.guildInfoList)
            return;

        if (0 <= _item_index && _item_index < data.guildInfoList.Count)
        {
            _instance.Init(
                data.isAttack,
                data.guildInfoList[_item_index].match,
                data.guildInfoList[_item_index].guild,
                true
                );
        }
    }

    private void SetEmptyMsg(int _data_count)
    {
        if (null != emptyMsg)
        {
            bool isEmpty = (0 == _data_count);
            UIMgr.SetActive(emptyMsg, isEmpty);
        }
    }

    #endregion

    // event uniy message

    #region Event uniy message:
    private void OnEnable()
    {
        // With no list set, the scroll view and empty message keep their previous state.
        if (null != data.guildInfoList)
        {
            // Sorts the caller's list in place, ascending: serials 7, 3, 5 become 3, 5, 7.
            data.guildInfoList.Sort((x, y) => x.match.matchSerial.CompareTo(y.match.matchSerial));
            if (null != scrollContent)
            {
                scrollContent.TryListUpdate(data.guildInfoList.Count);
            }

            SetEmptyMsg(data.guildInfoList.Count);
        }
    }

    private void Awake()
    {
        if (null != scrollContent)
        {
            scrollContent.eventItemUpdate = OnScrollUpdateListItem;
        }
    }

    #endregion
}
