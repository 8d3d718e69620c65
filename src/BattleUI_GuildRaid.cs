/*
 * Runs the guild raid battle screen, which only ever uses the raid field group. UpdateBattleUIMode
 * always requests Raid, so Init clears the group, resets the mode to None and then initialises the
 * raid group with the stage. Pause events toggle the pause button, and Release clears the raid
 * group and unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------------------
// BattleUI_GuildRaid
//------------------------------------------------------------------------------------
public class BattleUI_GuildRaid : BattleUI
{
	//------------------------
	// UI
	public BattleRaidFieldGroupUI raidFieldGroupUI = null;
	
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

    //==================================================
    // MonoBehavior override & BattleUI_GuildRaid override
    //==================================================
    protected override void Init()
	{
		// Clear resets the mode to None, which is what lets SetUIMode(Raid) see a change and call
		// raidFieldGroupUI.Init.
		Clear();
		
		// firstSequenceDesc must be assigned, because its parent is dereferenced without a check.
		_sequenceParentObj = firstSequenceDesc.transform.parent.gameObject;
		UpdateBattleUIMode();

		battleStage.eventPause += OnPause;
	}
	
	protected override void Release()
	{
		Clear();

		battleStage.eventPause -= OnPause;
	}
    //==================================================

    //==================================================
    // public( function, event )
    //==================================================
    private void Clear()
	{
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
    private void UpdateBattleUIMode()
	{
		SetUIMode(BattleUIMode.Raid);
	}

	private void SetUIMode(BattleUIMode _mode)
	{
		// Switching from None to Raid runs SetActiveMode(None, false), which matches no case, and
		// then initialises the raid group; a repeated Raid request does nothing.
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
		// Normal has no field group on this screen, so turning it on or off has no effect.
		case BattleUIMode.Normal:
			break;
		case BattleUIMode.Raid:
			SetActiveMode_Raid(_is_on);
			break;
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
}
