/*
 * Drives the endless tower battle screen by showing either the normal field group or the raid
 * field group, and it picks raid whenever the stage reports a boss actor. Init clears both groups
 * and resets the mode to None. It then picks the first mode and subscribes to actor creation and
 * pause, and Release clears the groups and unsubscribes. Each boss creation re-runs the mode
 * choice, and each player-type event actor turns on and binds the event skill slot. Mode changes
 * go through SetUIMode, which clears the old group before it initialises the new one.
 */
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------------------
// BattleUI_EndlessTower
//------------------------------------------------------------------------------------
public partial class BattleUI_EndlessTower : BattleUI
{
	//------------------------
	// UI
	public BattleNormalFieldGroupUI normalFieldGroupUI = null;
	public BattleRaidFieldGroupUI raidFieldGroupUI = null;
	public GameObject friendSlotObject = null;

	public Text firstSequenceDesc = null;

	public BattlePauseButton _pauseButton = null;
	public BattleOption _pauseBattleOption = null;

	//------------------------
	private GameObject _sequenceParentObj = null;
	private enum BattleUIMode
	{
		None = 0,
		Normal,		// 일반 전장 모드
		Raid,		// 보스 전장 모드
	}
	/// <summary>
	/// None means no group is active; SetActiveMode has no case for it, so a switch away from None
	/// only turns the new group on.
	/// </summary>
	private BattleUIMode _curUIMode = BattleUIMode.None;

	//------------------------
	// 내부 변수
	private BattleStage_EndlessTower _endlessTowerBattleStage = null;
	
	[SerializeField]
	private BattleSlot battleEventActorSkillSlot = null;
	[SerializeField]
	private BattleConditionGroup battleConditionGroup = null;

	//==================================================
	// MonoBehavior override & BattleUI_EndlessTower override
	//==================================================
	protected override void Init()
	{
		// Resetting to None here makes the following UpdateBattleUIMode always register a change,
		// so one group is initialised even when Init runs again.
		Clear();

		// The stage must be a BattleStage_EndlessTower, because the cast result is used unchecked
		// when subscribing below; firstSequenceDesc must also be assigned, since its parent is
		// dereferenced.
		_endlessTowerBattleStage = battleStage as BattleStage_EndlessTower;
		_sequenceParentObj = firstSequenceDesc.transform.parent.gameObject;
		UpdateBattleUIMode();

		_endlessTowerBattleStage.eventCreatedActor += OnEventActorCreated;
		
		battleStage.eventPause += OnPause;
	}

	protected override void Release()
	{
		Clear();

		_endlessTowerBattleStage.eventCreatedActor -= OnEventActorCreated;

		battleStage.eventPause -= OnPause;
	}
	//==================================================

	//==================================================
	// public( function, event )
	//==================================================
	private void Clear()
	{
		if (null != normalFieldGroupUI)
		{
			normalFieldGroupUI.Clear();
		}

		if (null != raidFieldGroupUI)
		{
			raidFieldGroupUI.Clear();
		}
		
		_curUIMode = BattleUIMode.None;
	}

	public void SetConditionAni(ConditionType _eType, string _strDisc)
	{
		if (null != battleConditionGroup)
			battleConditionGroup.StartBattleCondition(_eType, _strDisc);
	}

    #region 이벤트매니저 관련
    void OnEventActorCreated(Actor _actor)
    {
        if (null == _actor) return;

        // When battleStage.bossActor is set by then, the mode moves from Normal to Raid: SetUIMode
        // clears normalFieldGroupUI and then initialises raidFieldGroupUI with the stage.
        if (_actor.isBossActor)
        {
            UpdateBattleUIMode();
        }

        // Only an actor that is both player-type and an event actor gets the skill slot; the slot
        // is activated before InitSlot binds it.
        if(_actor.isPlayerType && _actor.isEventActor)
        {
            battleEventActorSkillSlot.gameObject.SetActive(true);
            battleEventActorSkillSlot.InitSlot(_actor);
        }
    }
    #endregion
    //==================================================

    //==================================================
    // private function
    //==================================================
    private void SetUIMode(BattleUIMode _mode)
	{
		// Requesting the mode that is already active does nothing, so an active group is not
		// re-initialised. The old group is switched off before the field changes because
		// SetActiveMode acts on the mode passed to it.
		if (_curUIMode != _mode)
		{
			SetActiveMode(_curUIMode, false);
			_curUIMode = _mode;
			SetActiveMode(_curUIMode, true);
		}
	}

	private void SetActiveMode(BattleUIMode _mode, bool _is_on)
	{
		switch (_mode)
		{
		case BattleUIMode.Normal:
			SetActiveMode_Normal(_is_on);
			break;
		case BattleUIMode.Raid:
			SetActiveMode_Raid(_is_on);
			break;
		}
	}

	private void SetActiveMode_Normal(bool _is_on)
	{
		if (null != normalFieldGroupUI)
		{
			if (_is_on)
			{
				normalFieldGroupUI.Init(battleStage);
			}
			else
			{
				normalFieldGroupUI.Clear();
			}
		}
	}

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

	private void OnPause()
	{
		if (null != _pauseButton)
		{
			_pauseButton.TogglePause();
		}
	}
	//==================================================

	/// <summary>
	/// 보스가 있는 층은 보스 전장 UI, 그 외에는 일반 전장 UI.
	/// </summary>
	private void UpdateBattleUIMode()
	{
		// A null stage counts as having no boss and falls back to Normal.
		bool isBoss = (null != battleStage && null != battleStage.bossActor);
		SetUIMode(isBoss ? BattleUIMode.Raid : BattleUIMode.Normal);
	}
}
