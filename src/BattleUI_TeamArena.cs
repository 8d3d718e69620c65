/*
 * Runs the team arena battle screen: each side's nickname, one combined HP bar per side, the round
 * text and per-field round banners. Created actors are sorted by isPlayerType into the player or
 * enemy PVPHPBarProcess, and their HP changes and deaths go to that same process. When the stage
 * refreshes the player team, both processes are re-bound to their bars and refilled from the
 * stage's actor lists. Round-start events set the round text, while text-effect and battle-start
 * events show and hide the round banner.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//------------------------------------------------------------------------------------
// BattleUI_TeamArena
//------------------------------------------------------------------------------------
public class BattleUI_TeamArena : BattleUI
{
	//------------------------
	// UI components
	public Text playerNickName = null;
	public FillBarUI playerHPBar = null;
	public Text enemyNickName = null;
	public FillBarUI enemyHPBar = null;

	public Text roundText = null;
	
	public BattlePauseButton _pauseButton = null;
	public BattleOption _pauseBattleOption = null;

	/// <summary>
	/// One banner per field index; OnStartTextEffect shows the entry at that index and hides the
	/// rest.
	/// </summary>
	public GameObject[] roundObjArray = null;
	
	//------------------------
	// private
	private GameObject _roundParent = null;

	/// <summary>
	/// Each process gathers one side's actors for its HP bar; Release clears both.
	/// </summary>
	private PVPHPBarProcess _playerHPProcess = new PVPHPBarProcess();
	private PVPHPBarProcess _enemyHPProcess = new PVPHPBarProcess();
	
	//==================================================
	// MonoBehavior override & BattleUI_TeamArena override
	//==================================================
	/// <summary>
	/// Hooks the round and stage events (Release removes the same ones) and shows the two nicknames.
	/// </summary>
	protected override void Init()
	{
		BattleHandle_TeamArena.eventStartBattleRound += OnStartBattleRound;
		BattleHandle_TeamArena.eventFinishBattleRound += OnFinishBattleRound;
		// the world team arena's stage shows its rounds on this battle UI too
		BattleHandle_WorldTeamArena.eventStartBattleRound += OnStartBattleRound;
		BattleHandle_WorldTeamArena.eventFinishBattleRound += OnFinishBattleRound;

		if (null != battleStage)
		{
			battleStage.eventCreatedActor += OnCreatedActor;
			battleStage.eventDieActor += OnDieActor;
			battleStage.eventReflashPlayerTeam += OnResetHPBarUI;
			battleStage.eventStartTextEffect += OnStartTextEffect;
			battleStage.eventStartBattle += OnStartBattle;
			battleStage.eventPause += OnPause;
		}

		// 두 사용자의 닉네임.
		BattleUserAccountData enemy = BattleHandle.GetCurrentBattleHandler<BattleHandle>().GetEnemyUserAccountData();
		if (null != playerNickName) playerNickName.text = AccountMgr.Instance.nickName;
		if (null != enemyNickName && null != enemy) enemyNickName.text = enemy.nickName;
	}

	protected override void Release()
	{
		// Release removes every handler Init added.
		BattleHandle_TeamArena.eventStartBattleRound -= OnStartBattleRound;
		BattleHandle_TeamArena.eventFinishBattleRound -= OnFinishBattleRound;
		BattleHandle_WorldTeamArena.eventStartBattleRound -= OnStartBattleRound;
		BattleHandle_WorldTeamArena.eventFinishBattleRound -= OnFinishBattleRound;

		if (null != battleStage)
		{
			battleStage.eventCreatedActor -= OnCreatedActor;
			battleStage.eventDieActor -= OnDieActor;
			battleStage.eventReflashPlayerTeam -= OnResetHPBarUI;
			battleStage.eventStartTextEffect -= OnStartTextEffect;
			battleStage.eventStartBattle -= OnStartBattle;
			battleStage.eventPause -= OnPause;
		}
		
		_playerHPProcess.Clear();
		_enemyHPProcess.Clear();
	}

	//==================================================

	//==================================================
	// private function
	//==================================================
	private void OnStartTextEffect( int _fieldIndex )
	{
		if( null != _roundParent )
		{
			_roundParent.SetActive( true );
			
			// An index outside roundObjArray skips the banner swap and leaves whatever banners
			// were already active.
			if(_fieldIndex >= 0 && _fieldIndex < roundObjArray.Length)
			{
				CloseRoundObj();
				roundObjArray[_fieldIndex].SetActive( true );
			}
		}
	}

	private void CloseRoundObj()
	{
		int listSize = roundObjArray.Length;
		for ( int index = 0; index < listSize; ++index )
		{
			roundObjArray[index].SetActive( false );
		}
	}

	private void OnStartBattle( int _fieldIndex )
	{
		if( null != _roundParent )
			_roundParent.SetActive( false );
	}

	private void OnCreatedActor(Actor _actor)
	{
		// Each actor's HP event is hooked as the actor appears, so later damage reaches the
		// matching side's process through OnChangedHP.
		_actor.eventHandle.eventChangedHP += OnChangedHP;

		if (_actor.isPlayerType)
		{
			_playerHPProcess.AddActor(_actor);
		}
		else
		{
			_enemyHPProcess.AddActor(_actor);
		}
	}
	
	private void OnDieActor(Actor _actor)
	{
		// A death is handled as one more HP update on the side the actor belongs to.
		if (_actor.isPlayerType)
		{
			_playerHPProcess.UpdateHP(_actor);
		}
		else
		{
			_enemyHPProcess.UpdateHP(_actor);
		}
	}
	
	private void OnChangedHP(Actor _target, int _cur_hp, int _max_hp)
	{
		// Only the actor is passed on; the current and maximum values carried by the event are not
		// used here.
		if (_target.isPlayerType)
		{
			_playerHPProcess.UpdateHP(_target);
		}
		else
		{
			_enemyHPProcess.UpdateHP(_target);
		}
	}

	private void OnResetHPBarUI()
	{
		ReflashHpBarProcess(_playerHPProcess, playerHPBar, ActorType.Player);
		ReflashHpBarProcess(_enemyHPProcess, enemyHPBar, ActorType.Enemy);
	}
	
	private void ReflashHpBarProcess(PVPHPBarProcess _hp_process, FillBarUI _bar_ui, ActorType _actor_type)
	{
		if (null != _hp_process && null != _bar_ui)
		{
			// Init re-binds the process to its bar before any actors are added, and then each
			// actor of the given type currently on the stage is added again.
			_hp_process.Init(_bar_ui);
			
			if (null != battleStage)
			{
				List<Actor> actorList = battleStage.GetActorList(_actor_type);
				if (null != actorList)
				{
					int listSize = actorList.Count;
					for (int index = 0; index < listSize; ++index)
					{
						_hp_process.AddActor(actorList[index]);
					}
				}
			}
		}
	}

	private void OnStartBattleRound(int _round)
	{
		SetBattleRoundText(_round);
	}

	private void OnFinishBattleRound(int _round, BattleFinishType _round_finish_type, bool _is_finish_arena)
	{	
	}
	
	private void SetBattleRoundText(int _round)
	{
		if (null != roundText)
		{
			// A round of 0 or below hides the text; round 2 shows "Round 2".
			if (_round <= 0)
			{
				roundText.enabled = false;
			}
			else
			{
				roundText.enabled = true;
				roundText.text = "Round " + _round.ToString();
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
