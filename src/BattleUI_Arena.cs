/*
 * Arena battle UI with one aggregated HP bar per side. Each PVPHPBarProcess collects one team's
 * actors and is updated when an actor is created, changes HP or dies. OnResetHPBarUI rebinds both
 * processes to their bars and re-adds the current player and enemy actors whenever the stage
 * refreshes the player team. The class also shows the start effect object and toggles the pause
 * button when the stage pauses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class BattleUI_Arena : BattleUI
{
    public Text                 playerNickName;
    public FillBarUI            playerHPBar;
    public Text                 enemyNickName;
    public FillBarUI            enemyHPBar;
    public GameObject           startAnimObj;

    public BattlePauseButton _pauseButton = null;
    public BattleOption _pauseBattleOption = null;

    /// <summary>
    /// One aggregator per side, filled through AddActor and emptied in Release.
    /// </summary>
    PVPHPBarProcess _playerHPProcess = new PVPHPBarProcess();
    PVPHPBarProcess _enemyHPProcess = new PVPHPBarProcess();

    /// <summary>
    /// Hooks the stage events that feed the two team HP bars (Release removes the same ones) and shows the two nicknames.
    /// </summary>
    protected override void Init()
    {
        if (null != battleStage)
        {
            battleStage.eventCreatedActor += OnCreatedActor;
            battleStage.eventDieActor += OnDieActor;
            battleStage.eventReflashPlayerTeam += OnResetHPBarUI;
            battleStage.eventStartTextEffect += OnStartEffect;
            battleStage.eventPause += OnPause;
        }

        // 두 사용자의 닉네임.
        BattleUserAccountData enemy = BattleHandle.GetCurrentBattleHandler<BattleHandle>().GetEnemyUserAccountData();
        // The player's name comes from the local account; the enemy's name is set only when the
        // handler returns account data.
        if (null != playerNickName) playerNickName.text = AccountMgr.Instance.nickName;
        if (null != enemyNickName && null != enemy) enemyNickName.text = enemy.nickName;

        OnResetHPBarUI();
    }

    protected override void Release()
    {
        if (null != battleStage)
        {
            battleStage.eventCreatedActor -= OnCreatedActor;
            battleStage.eventDieActor -= OnDieActor;
            battleStage.eventReflashPlayerTeam -= OnResetHPBarUI;
            battleStage.eventStartTextEffect -= OnStartEffect;            
            battleStage.eventPause -= OnPause;
        }

        _playerHPProcess.Clear();
        _enemyHPProcess.Clear();
    }

    void OnCreatedActor(Actor _actor)
    {
        // Each created actor's HP events are routed to the side that matches isPlayerType.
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

    /// <summary>
    /// A dead actor is passed through UpdateHP so its side's bar reflects the loss.
    /// </summary>
    void OnDieActor(Actor _actor)
    {
        if (_actor.isPlayerType)
        {
            _playerHPProcess.UpdateHP(_actor);
        }
        else
        {
            _enemyHPProcess.UpdateHP(_actor);
        }
    }

    /// <summary>
    /// Only the actor is forwarded; the HP values passed in are not used here.
    /// </summary>
    void OnChangedHP(Actor _target, int _cur_hp, int _max_hp)
    {
        if (_target.isPlayerType)
        {
            _playerHPProcess.UpdateHP(_target);
        }
        else
        {
            _enemyHPProcess.UpdateHP(_target);
        }
    }

    void OnResetHPBarUI()
    {
        ReflashHpBarProcess(_playerHPProcess, playerHPBar, ActorType.Player);
        ReflashHpBarProcess(_enemyHPProcess, enemyHPBar, ActorType.Enemy);
    }



    /// <summary>
    /// Shows the start animation object for any field index; this class never hides it again.
    /// </summary>
    void OnStartEffect(int _field_index)
    {
        if (null != startAnimObj)
        {
            startAnimObj.SetActive(true);
        }
    }

    /// <summary>
    /// Init binds the process to its bar, then every current actor of the given type is added.
    /// Without a stage, only the binding happens.
    /// </summary>
    private void ReflashHpBarProcess(PVPHPBarProcess _hp_process, FillBarUI _bar_ui, ActorType _actor_type)
    {
        if (_hp_process != null && null != _bar_ui)
        {            
            _hp_process.Init(_bar_ui);

            if (null != battleStage)
            {
                List<Actor> actors = battleStage.GetActorList(_actor_type);
                if (actors != null)
                {
                    for (int i = actors.Count, j = 0; j < i; ++j)
                    {
                        _hp_process.AddActor(actors[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each stage pause event toggles the pause button's state.
    /// </summary>
    void OnPause()
    {
        if (null != _pauseButton)
        {
            _pauseButton.TogglePause();
        }
    }
}
