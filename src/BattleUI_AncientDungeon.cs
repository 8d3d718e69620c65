using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 고대 던전 전투 UI.
/// </summary>
public class BattleUI_AncientDungeon : BattleUI
{
    public BattleRaidFieldGroupUI               raidFieldGroupUI;           // 고대 던전에서 사용하는 필드 그룹 UI.
    public GameObject                           friendSlotObject;           // 친구 슬롯 게임 오브젝트.
    public Text                                 firstSequenceDesc;          // 첫 번째 시퀀스 설명.
    public BattlePauseButton                    _pauseButton = null;
    public BattleOption _pauseBattleOption = null;

    private GameObject                          _sequenceParentObj = null;

    private BattleUIMode _curUIMode = BattleUIMode.None;

    /// <summary>
    /// Clear resets the mode to None, so SetUIMode below always runs the Raid setup.
    /// </summary>
    protected override void Init()
    {
        Clear();
        // firstSequenceDesc must be assigned and have a parent, or this throws.
        _sequenceParentObj = firstSequenceDesc.transform.parent.gameObject;
        
        UpdateBattleUIMode();

        // battleStage must be set before the UI is enabled, since OnEnable calls Init right away.
        battleStage.eventPause += OnPause;
    }

    protected override void Release()
    {
        Clear();

        battleStage.eventPause -= OnPause;
    }

    /// <summary>
    /// 내용을 초기화 합니다.
    /// </summary>
    private void Clear()
    {
        if (null != raidFieldGroupUI)
        {
            raidFieldGroupUI.Clear();
        }
        _curUIMode = BattleUIMode.None;
    }

    /// <summary>
    /// 배틀 UI 모드를 갱신합니다.
    /// </summary>
    private void UpdateBattleUIMode()
    {
        SetUIMode(BattleUIMode.Raid);
        UIMgr.SetActive(friendSlotObject, false);
    }

    /// <summary>
    /// UI 모드를 설정합니다.
    /// </summary>
    /// <param name="_mode">UI 모드.</param>
    private void SetUIMode(BattleUIMode _mode)
    {
        // Switching modes turns the old mode off before the new one on, and choosing the current
        // mode again does nothing.
        if (_curUIMode != _mode)
        {
            SetActiveMode(_curUIMode, false);
            _curUIMode = _mode;
            SetActiveMode(_curUIMode, true);
        }
    }

    /// <summary>
    /// UI 모드에 따른 온 / 오프 처리를 진행합니다.
    /// </summary>
    /// <param name="_mode">UI 모드.</param>
    private void SetActiveMode(BattleUIMode _mode, bool _is_on)
    {
        switch (_mode)
        {
            case BattleUIMode.Normal:       /**< 일반 모드 */
                break;
            case BattleUIMode.Raid:         /**< 레이드 모드 */
                SetActiveMode_Raid(_is_on);
                break;
        }
    }

    /// <summary>
    /// 레이드 모드에 대한 처리를 설정합니다.
    /// </summary>
    /// <param name="_is_on">온/오프 여부.</param>
    private void SetActiveMode_Raid(bool _is_on)
    {
        if (null != raidFieldGroupUI)
        {
            if (_is_on)
            {
                raidFieldGroupUI.Init(battleStage);
            }
            else
            {
                raidFieldGroupUI.Clear();
            }
        }
    }

    void OnPause()
    {
        if (null != _pauseButton)
        {
            _pauseButton.TogglePause();   
        }
    }

    /// <summary>
    /// 배틀 UI 모드.
    /// </summary>
    private enum BattleUIMode
    {
        None,               /**< 없음. */
        Normal,             /**< 일반 모드. */
        Raid                /**< 레이드 모드. */
    }

}
