/*
 * Shows the region name and the battle field step for a normal stage. The step stays current
 * through the stage's field-change event until Clear unhooks it and hides the object.
 */
using UnityEngine;

/// <summary>
/// 일반 필드에서 표시될 UI
/// </summary>
public class BattleNormalFieldGroupUI : MonoBehaviour
{
    public UnityEngine.UI.Text regionNameText;
    public UnityEngine.UI.Text battleFieldStepText;

    BattleStage _battleStage;

    /// <summary>
    /// 일반 전장 UI: 지역 이름과 전장 단계를 보이고 전장이 바뀔 때마다 단계를 고친다.
    /// </summary>
    public void Init(BattleStage _battle_stage)
    {
        // Unhooks any earlier stage first, so calling Init again never leaves two subscriptions; a
        // null stage leaves the object hidden.
        Clear();
        _battleStage = _battle_stage;
        if (null == _battleStage)
            return;

        gameObject.SetActive(true);
        _battleStage.eventChangedBattleField += OnChangedBattleField;

        BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
        if (null != regionNameText)
            regionNameText.text = (null != handle) ? LocalizeMgr.GetLocalizeString(handle.GetMapName()) : string.Empty;
        BattleUI.SetFieldStep(battleFieldStepText, _battleStage.curBattleFieldIndex, _battleStage.maxBattleFieldCount);
    }

    public void Clear()
    {
        if (null != _battleStage)
        {
            _battleStage.eventChangedBattleField -= OnChangedBattleField;
            _battleStage = null;
        }

        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    void OnChangedBattleField(int _cur_field_index, int _max_field_count)
    {
        BattleUI.SetFieldStep(battleFieldStepText, _cur_field_index, _max_field_count);
    }
}
