using UnityEngine;

/// <summary>
/// 일반 필드에서 표시될 UI
/// </summary>
public class BattleNormalFieldGroupUI : MonoBehaviour
{
    public UnityEngine.UI.Text regionNameText;
    public UnityEngine.UI.Text battleFieldStepText;

    BattleStage _battleStage;

    public void Clear()
    {
        if (null != _battleStage)
        {
            // Unsubscribes before dropping the stage so the handler no longer fires for it.
            _battleStage.eventChangedBattleField -= OnChangedBattleField;
            _battleStage = null;
        }

        // Checking activeSelf avoids a redundant SetActive call.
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
