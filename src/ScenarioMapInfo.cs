/*
 * Detail panel of the selected map, read from the current battle handle's map row. It shows the
 * scenario header, enemy team, exp, gold and stamina figures, the two rune rewards, and either the
 * first-clear reward or the cleared mark. It hides itself whenever AdventureDataMgr reports a
 * difficulty change.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScenarioMapInfo : MonoBehaviour
{
    public MapAddInfo mapInfo;
    public EnemyTeamUI enemyTeam;

    public Text teamExpText;
    public Text expText;
    public Text goldText;
    public Text staminaText;

    public RuneSlotUI rewardRuneSlot;
    public RuneSlotUI rewardRuneSlot1;

    public RewardItem firstRewardItem;
    public GameObject clearImg;

    /// <summary>
    /// 선택한 맵(현재 battle handle의 맵)을 보인다: 시나리오 안의 위치, 적 팀, 보상, 스태미나, 첫 클리어 보상.
    /// </summary>
    public void Init()
    {
        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        // Without a handle or a map row, nothing is refreshed and no difficulty listener is added.
        if (null == handle || null == handle.curMapScript)
            return;

        GDS_ClientDefine.GDS_Map map = handle.curMapScript;

        // Removing before adding keeps a single subscription however often Init runs.
        AdventureDataMgr.eventChangedDiff -= OnChangedDifficultType;
        AdventureDataMgr.eventChangedDiff += OnChangedDifficultType;

        if (null != mapInfo)
            mapInfo.Init(handle.curScenarioScript, map.ID);

        if (null != enemyTeam)
            enemyTeam.Init(0);

        // Both exp texts show the same RewardExp value.
        if (null != expText)
            expText.text = map.RewardExp.ToString();
        if (null != teamExpText)
            teamExpText.text = map.RewardExp.ToString();
        if (null != goldText)
            goldText.text = map.RewardGold.ToString();
        if (null != staminaText)
            staminaText.text = map.EnterStamina.ToString();

        InitClearReward(map);

        // SetActiveRewardItem always clears the first-clear item. It is filled again only for an
        // uncleared map whose reward ID is above 0; a cleared map shows the clear image instead.
        bool isClear = AdventureDataMgr.Instance.IsClearMap(map.ID);
        SetActiveRewardItem(isClear);
        if (null != firstRewardItem && false == isClear && 0 < map.FirstClearRewardID)
            Helper_Item.SetReward(firstRewardItem, map.FirstClearRewardType, map.FirstClearRewardID, map.FirstClearRewardCount);
    }

    private void InitClearReward(GDS_ClientDefine.GDS_Map _script)
    {
        if (null == _script)
        {
            return;
        }

        // When the reward is random, each rune is shown with the fixed icon key; otherwise it is
        // shown with both extra arguments set to 0.
        bool is_random = _script.RewardRuneRandom;

        if (null != rewardRuneSlot)
        {
            if (is_random)
            {
                rewardRuneSlot.Init(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_script.RewardRuneID1), "rune_0_0");
            }
            else
            {
                rewardRuneSlot.Init(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_script.RewardRuneID1), 0, 0);
            }
        }

        if (null != rewardRuneSlot1)
        {
            if (is_random)
            {
                rewardRuneSlot1.Init(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_script.RewardRuneID2), "rune_0_0");
            }
            else
            {
                rewardRuneSlot1.Init(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Rune>(_script.RewardRuneID2), 0, 0);
            }
        }
    }

    private void SetActiveRewardItem(bool _active)
    {
        if (null != firstRewardItem)
        {
            firstRewardItem.Clear();
        }

        UIMgr.SetActive(clearImg, _active);
    }

    /// <summary>
    /// Hides only this panel, on any difficulty value.
    /// </summary>
    private void OnChangedDifficultType(GDE_DifficultyType _diff_type)
    {
        gameObject.SetActive(false);
    }
}
