/*
 * Shows last arena season's first-place player and guild, and hides each label's object when its
 * text is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ProtoDefine;

public class LobbyPrevRankChampion : MonoBehaviour
{
    public Text txt_PrevRankChmpionName = null;//이전 아레나 챔피언

    public Text txt_PrevRankChmpionGuildName = null;//이전 아레나 길드 이름

    public GameObject go_PrevRankChmpionName = null;//아레나에서 1등인 사람이 있나?

    public GameObject go_prevRankChmpionGuildName = null;//1등 하는 사람이 길드가 있는가?

    #region .. Overrride Function ..
    void OnEnable()
    {
        // Subscribes before asking, so the reply to the request below reaches SetInit; the cached
        // list is drawn first so the labels are filled at once.
        BattleHandle_Arena.eventPrevRankigList += SetInit;

        // 지난 시즌 순위: 가진 목록을 보이고 새로 묻는다
        SetInit(((BattleHandle_Arena)BattleHandle.GetBattleHandler(GDE_MapType.Arena)).prevRankingList);
        ArenaDataMgr.Instance.TryRankingList(GDE_MapType.Arena, ArenaSeasonType.Previous);
    }

    void OnDisable()
    {
        BattleHandle_Arena.eventPrevRankigList -= SetInit;
    }
    #endregion

    private void SetInit(List<ArenaRankingListData> listRank)
    {
        var champion = string.Empty;
        var guildName = string.Empty;

        // Only the entry with rank 1 counts; a null or empty list, or one with no rank 1, leaves
        // both strings empty.
        if( listRank != null && listRank.Count > 0)
        {
            var prevBest = listRank.Find(user => user.rank == 1);
            if (prevBest != null)
            {
                champion = prevBest.nickName;
                guildName = prevBest.guildName;
            }
        }

        if( txt_PrevRankChmpionName != null)
        {
            txt_PrevRankChmpionName.text = champion;
        }

        if( txt_PrevRankChmpionGuildName != null)
        {
            txt_PrevRankChmpionGuildName.text = guildName;
        }

        if(go_PrevRankChmpionName != null)
        {
            // A champion without a guild keeps the name shown and hides the guild object.
            go_PrevRankChmpionName.SetActive(!string.IsNullOrEmpty(champion));
        }
        
        if(go_prevRankChmpionGuildName != null)
        {
            go_prevRankChmpionGuildName.SetActive(!string.IsNullOrEmpty(guildName));
        }
    }
}
