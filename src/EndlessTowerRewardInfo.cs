/*
 * Fills the reward panel for the selected tower floor from the current battle handler's map:
 * experience and gold texts, a clear mark and the first-clear reward slot. With no handler or no
 * map, nothing is changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessTowerRewardInfo : MonoBehaviour {
	[SerializeField]	private GameObject	ClearImg;
    [SerializeField]	private RewardItem	reward_Slot;
    [SerializeField]	private Text    	reward_TeamExp;
    [SerializeField]	private Text    	reward_Exp;
    [SerializeField]	private Text    	reward_Gold;

    /// <summary>
    /// 고른 층의 맵(현재 전투)의 보상: 팀 경험치, 경험치, 골드, 첫 클리어 보상. 깬 층은 깸 표시.
    /// </summary>
    public void SetRewardInfo() {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        GDS_ClientDefine.GDS_Map map = (null != handle) ? handle.curMapScript : null;
        if(null == map) { return; }

        EndlessTowerDataMgr mgr = EndlessTowerDataMgr.Instance;
        // A floor counts as cleared when it is at or below the highest cleared floor of the
        // current difficulty, e.g. with 12 cleared, floor 9 shows the mark and floor 13 does not.
        bool isClear = mgr.selectedFloor <= mgr.GetClearFloor(mgr.curDiffType);
        UIMgr.SetActive(ClearImg, isClear);

        if(null != reward_TeamExp) { reward_TeamExp.text = map.RewardExp.ToString(); }
        if(null != reward_Exp) { reward_Exp.text = map.RewardExp.ToString(); }
        if(null != reward_Gold) { reward_Gold.text = map.RewardGold.ToString(); }
        if(null != reward_Slot) {
            // Cleared first so a map with no first-clear reward (ID 0 or less) shows an empty slot
            // rather than the previous reward.
            reward_Slot.Clear();
            if(0 < map.FirstClearRewardID) {
                Helper_Item.SetReward(reward_Slot, map.FirstClearRewardType, map.FirstClearRewardID, map.FirstClearRewardCount);
            }
        }
    }
}
