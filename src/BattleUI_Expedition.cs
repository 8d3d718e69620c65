/*
 * Keeps the expedition battle header current. Init writes the localized map name and the
 * current/maximum field step once, the step is rewritten on each battle-field change event, and
 * pause toggles the pause button. Release removes the same two stage handlers. When battleStage is
 * null, no handlers are added and the step text is left untouched.
 */
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------------------
// BattleUI_Expedition
//------------------------------------------------------------------------------------
public partial class BattleUI_Expedition : BattleUI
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
	protected override bool IsHideAfterBattle()
	{
		return false; // 전투 종료 후에 UI 숨기지 않는다.
	}
	
	protected override void Init()
	{
		InitRegionName();
		InitFieldStep();

		// Handlers are attached only when a stage exists, and Release checks the same condition,
		// so it never removes what was not added.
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
			BattleUI.SetFieldStep(battleFieldStepText, battleStage.curBattleFieldIndex, battleStage.maxBattleFieldCount);
		}
	}

	/// <summary>
	/// Uses the index and count carried by the event rather than reading the stage, so the text
	/// matches the values the change was raised with.
	/// </summary>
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
		// With no current battle handler, the region text is set to an empty string rather than
		// left as it was.
		SetRegionName((null != handle) ? LocalizeMgr.GetLocalizeString(handle.GetMapName()) : string.Empty);
	}
}
