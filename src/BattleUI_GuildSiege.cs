/*
 * Keeps the guild siege battle header current with the same flow as the expedition screen. Init
 * writes the localized map name and field step, the step is rewritten on each battle-field change,
 * and pause toggles the pause button. It does not override IsHideAfterBattle, so hiding after
 * battle follows the BattleUI default.
 */
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------------------
// BattleUI_GuildSiege
//------------------------------------------------------------------------------------
public partial class BattleUI_GuildSiege : BattleUI
{
	//------------------------
	// UI
	public Text regionNameText = null;
	public Text battleFieldStepText = null;
	
	public BattlePauseButton _pauseButton = null;
	public BattleOption _pauseBattleOption = null;
	
	//==================================================
	// BattleUI override
	//==================================================
	protected override void Init()
	{
		InitRegionName();
		InitFieldStep();

		// Without a stage, neither handler is attached, and Release, guarded the same way, removes
		// nothing.
		if (null != battleStage)
		{
			battleStage.eventChangedBattleField += OnChangedBattleField;

			battleStage.eventPause += OnPause;
		}
	}

	protected override void Release()
	{
		if (null != battleStage)
		{
			battleStage.eventChangedBattleField -= OnChangedBattleField;
			
			battleStage.eventPause -= OnPause;
		}
	}
	//==================================================

	//==================================================
	// private function
	//==================================================
	private void SetRegionName(string _region_name)
	{
		if (null != regionNameText)
		{
			regionNameText.text = _region_name;
		}
	}

	void InitFieldStep()
	{
		if (null != battleStage)
		{
			// Reads the stage's current index and maximum count so the text is correct before the
			// first change event arrives.
			BattleUI.SetFieldStep(battleFieldStepText, battleStage.curBattleFieldIndex, battleStage.maxBattleFieldCount);
		}
	}

	void OnChangedBattleField(int _curFieldIndex, int _maxFieldCount)
	{
		BattleUI.SetFieldStep(battleFieldStepText, _curFieldIndex, _maxFieldCount);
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
	/// 지역 이름: 지금 전투 맵의 이름.
	/// </summary>
	void InitRegionName()
	{
		BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
		// An absent battle handler yields an empty region name.
		SetRegionName((null != handle) ? LocalizeMgr.GetLocalizeString(handle.GetMapName()) : string.Empty);
	}
}
