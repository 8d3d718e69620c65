/*
 * Runs the special dungeon battle screen and swaps between the normal and raid field groups
 * according to whether the stage's current field is a boss field. Init resets the mode to None,
 * chooses the first mode, shows the friend slot, and subscribes to the stage's static
 * first-sequence and boss-field events and to pause; Release clears both groups and removes these
 * handlers. The boss-field event calls UpdateBattleUIMode directly, so each change of current
 * field re-runs the choice. The first-sequence notice is the parent object of firstSequenceDesc,
 * shown when the sequence begins and hidden five seconds after it ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

//------------------------------------------------------------------------------------
// BattleUI_SpecialDungeon
//------------------------------------------------------------------------------------
public partial class BattleUI_SpecialDungeon : BattleUI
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
	private BattleUIMode _curUIMode = BattleUIMode.None;
	
	//------------------------
	// 내부 변수
	private BattleStage_SpecialDungeon _specialDungeonBattleStage = null;
	
	//==================================================
	// MonoBehavior override & BattleUI_SpecialDungeon override
	//==================================================
	protected override void Init()
	{
		Clear();
		
		// If the stage is not a BattleStage_SpecialDungeon, the cast gives null, so
		// UpdateBattleUIMode does nothing and the mode stays None.
		_specialDungeonBattleStage = battleStage as BattleStage_SpecialDungeon;
		_sequenceParentObj = firstSequenceDesc.transform.parent.gameObject;
		UpdateBattleUIMode();
		SetVisibleFriendUI(true);

		BattleStage_SpecialDungeon.eventBeginFirstFieldSequence += OnStartSpecialDungeonSequence;
		BattleStage_SpecialDungeon.eventEndFirstFieldSequence += OnEndSpecialDungeonSequence;

		// Handlers here are registered on the type rather than an instance, so Release must remove
		// them to stop them reaching this component after it is released.
		BattleStage_SpecialDungeon.eventChangeCurBossField += UpdateBattleUIMode;

		battleStage.eventPause += OnPause;
	}
	
	protected override void Release()
	{
		Clear();

		BattleStage_SpecialDungeon.eventBeginFirstFieldSequence -= OnStartSpecialDungeonSequence;
		BattleStage_SpecialDungeon.eventEndFirstFieldSequence -= OnEndSpecialDungeonSequence;

		BattleStage_SpecialDungeon.eventChangeCurBossField -= UpdateBattleUIMode;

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
	//==================================================

	//==================================================
	// private function
	//==================================================
	private void SetActiveFirstSequenceObject(bool _is_on)
	{
		// The notice is the parent of firstSequenceDesc, captured in Init; activeSelf is compared
		// first to skip redundant SetActive calls.
		if (null != _sequenceParentObj)
		{
			if (_is_on != _sequenceParentObj.activeSelf)
			{
				_sequenceParentObj.SetActive(_is_on);
			}
		}
	}
	
	private void OnEndSpecialDungeonSequence()
	{
		// The notice stays visible for five seconds after the sequence ends instead of hiding at
		// once.
		StartCoroutine(OnProcess_HideFirstSequenceObject());
	}
	
	IEnumerator OnProcess_HideFirstSequenceObject()
	{
		yield return new WaitForSeconds(5.0f);
		
		SetActiveFirstSequenceObject(false);
	}
	
	private void UpdateBattleUIMode()
	{
		if (null != _specialDungeonBattleStage)
		{
			// Moving from a normal field to a boss field goes from Normal to Raid, which clears
			// normalFieldGroupUI and initialises raidFieldGroupUI; a second event on the same kind
			// of field changes nothing.
			if (_specialDungeonBattleStage.IsCurBossField())
			{
				SetUIMode(BattleUIMode.Raid);
			}
			else
			{
				SetUIMode(BattleUIMode.Normal);
			}
		}
	}
	
	private void SetUIMode(BattleUIMode _mode)
	{
		// The old mode is turned off before the new one is turned on, and an unchanged mode
		// returns without touching either group.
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
	/// 친구 영웅 슬롯을 연출 중에는 숨기고 전투 중에는 보인다.
	/// </summary>
	void SetVisibleFriendUI(bool _is_visible)
	{
		if (null != friendSlotObject && friendSlotObject.activeSelf != _is_visible)
		{
			friendSlotObject.SetActive(_is_visible);
		}
	}

	/// <summary>
	/// 첫 전장 연출이 시작되면 첫 연출 안내를 보인다.
	/// </summary>
	private void OnStartSpecialDungeonSequence()
	{
		SetActiveFirstSequenceObject(true);
	}
}
