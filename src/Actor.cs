using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// Unity에서 중복적으로 컴포넌트를 추가할 수 없도록 합니다
[DisallowMultipleComponent]
public partial class Actor : MonoBehaviour 
{
	/// <summary>
	/// 캐릭터의 동적인 상태를 표시한다.
	/// </summary>
	[HideInInspector]
	public ActorStateType curState = ActorStateType.None;
	[HideInInspector]
	public ulong actorServerSerial;
	
	/// <summary>
	/// 캐릭터가 소속되어 있는 전투 스테이지.
	/// </summary>
	public BattleStage battleStage { get { return _battleStage; } }
	/// <summary>
	/// 캐릭터의 고유 ID를 표시한다.
	/// 덱 정보 5개가 5명의 캐릭터로 생성된다면, 해당 ID는 각각 1,2,3,4,5를 갖게 된다.
	/// </summary>
	public int slotIndex { get; private set; }
	/// <summary>
	/// 캐릭터의 전투 포지션 위치 정보에 관련된 인덱스.
	/// </summary>
	public int startPosIndex { get; private set; }

	/**
	 * 유저가 정의해 놓은 액션 매크로 인덱스 정보
	 */
	private int _macroIndex;
	
	public void SetMacroIndex( int index )
	{
		_macroIndex = index;
	}
	
	public int GetMacroIndex()
	{
		return _macroIndex;
	}
	
	/// <summary>
	/// 게임상에서 해당 캐릭터를 표현하기 위한 Transform을 리턴합니다.
	/// </summary>
	public Transform actorTransform
	{
		get { return _transform; }
	}

    public bool IsPlaying
    {
        get
        {
            if (null != _battleStage)
            {
                return _battleStage.IsPlaying;
            }
            return false;
        }
    }
    public bool IsFillTeamEnergy
    {
        get
        {
            if (null != _battleStage)
            {
                // Energy exactly equal to the cost counts as full.
                return _battleStage.GetTeamEnergy(this) >= GameDB.ActiveSkillEnergyCost;
            }
            return false;
        }
    }
	public float distanceOfSkillTarget { get; set; }
    public float attackPowerOfSkillTarget { get; set; }
    public float magicPowerOfSkillTarget { get; set; }

    public AwakeEffect awakeEffect
    {
		get { return _awakeEffect; }
	}
	/// <summary>
	/// 캐릭터의 임시 Awake 정보 배열 입니다.
	/// </summary>
	public AwakeInfo[] awake_info_array { get { return _awake_info_array; } }
	/// <summary>
	/// 캐릭터의 임시 룬 정보 배열 입니다.
	/// </summary>
	public RuneAbilityInfo[] runeAbilityArray { get { return _rune_ability_array; } }
	public RuneSetInfo runeSetInfo { get { return _rune_set_info; } }
	/// <summary>
	/// 캐릭터의 임시 장비 정보 배열 입니다.
	/// </summary>
	public AccessoryAbilityInfo[] accessoryAbilityArray { get { return _accessory_ability_array; } }
	public AccessorySetInfo accessorySetInfo { get { return _accessory_set_info; } }

	private AwakeInfo[] _awake_info_array = null;
	private RuneAbilityInfo[] _rune_ability_array = null;
	private RuneSetInfo _rune_set_info = new RuneSetInfo();
	private AccessoryAbilityInfo[] _accessory_ability_array = null;
	private AccessorySetInfo _accessory_set_info = new AccessorySetInfo();

    /// <summary>
    /// 현재 전장에서 인게임상의 공격력이 정의된 비율.
    /// </summary>
    public float inFieldRatioAttackPower { get; private set; }
    /// <summary>
    /// 현재 전장에서 인게임상의 마력이 정의된 비율.
    /// </summary>
    public float inFieldRatioMagicPower { get; private set; }
    /// <summary>
    /// 현재 전장에서 인게임상의 체력이 정의된 비율.
    /// </summary>
    public float inFieldRatioMaxHP { get; private set; }
    /// <summary>
    /// 현재 전장에서 인게임상의 회복량이 정의된 비율.
    /// </summary>
    public float inFieldRatioEnergyRegen { get; private set; }
    /// <summary>
    /// 현재 전장에서 인게임상의 방어력이 정의된 비율.
    /// </summary>
    public float inFieldRatioDefense { get; private set; }
    /// <summary>
    /// 현재 전장에서 인게임상의 리스트가 정의된 비율.
    /// </summary>
    public float inFieldRatioResist { get; private set; }

	/// <summary>
	/// 캐릭터의 임시 플레그 정보.
	/// </summary>
	private ActorFlag _actorFlag = ActorFlag.None;
	private ActorPropertyFlag _propertyFlag = ActorPropertyFlag.None;
	
	/// <summary>
	/// 캐릭터의 상태에 관련된 FSM. 
	/// </summary>
	private FiniteStateMachine<Actor> _FSM = null;
	/// <summary>
	/// 핸들 정보가 초기화 되었을땐 어웨이크 핸들이 완료된 상태이고, 초기화 시점과 별개로 true로 초기화 된다.
	/// </summary>
	private bool _awakeHandle = false;
	private bool _initializedHandle = false;
	
	/// <summary>
	/// 캐릭터모델을 핸들링하기 위한 정보.
	/// </summary>
	protected Transform _transform = null;
	/// <summary>
	/// 캐릭터가 소속되어 있는 전투 스테이지.
	/// </summary>
	private BattleStage _battleStage = null;
	/// <summary>
	/// 캐릭터 ID. 서버로부터 전달받음. (GameDefine에 정의된 고유값)
	/// </summary>
	protected int _actorID = 0;
	/// <summary>
	/// 캐릭터 레벨. 전장에 깔리는 캐릭터들의 레벨 정보. (1~150)
	/// </summary>
	protected int _actorLevel = 0;
	/// <summary>
	/// 캐릭터에 어웨이크 정보. 0 ~ 10까지
	/// </summary>
	protected int _awakeLevel = 0;
	/// <summary>
	/// 캐릭터의 리더스킬 정보.
	/// </summary>
	protected int _leaderSkill = 0;
	/// <summary>
	/// 캐릭터의 변신 횟수 정보.
	/// </summary>
	protected int _transCount = 0;
	/// <summary>
	/// 해당 캐릭터가 전투에 소속될때 가지고 있었던 임시 고유 ID.
	/// </summary>
	private int _battleActorUniqueID = 0;
	/// <summary>
	/// 캐릭터의 정적 정보
	/// </summary>
	private GDS_ClientDefine.GDS_Actor _actor_script = null;
	/// <summary>
	/// 캐릭터의 클래스 정보
	/// </summary>
	private GDS_ClientDefine.GDS_ActorClass _class_script = null;

    #region Control
	/// <summary>
	/// 내가 속해있는 팀.
	/// </summary>
	private ActorType _actorType = ActorType.Unknown;
	/// <summary>
	/// 액션을 수행하기 위해 취해야할 타겟을 표시한다.
	/// </summary>
	private Actor _actionTarget = null;
    /// <summary>
    /// 안전한 텔레포트를 하기위한 정보 
    /// </summary>
    public TeleportHitTarget teleportHitTarget;
    /// <summary>
    /// 경기장의 팀 방향에 따라 설정되는 기본 바라보는 방향.
    /// </summary>
    private Vector3 _absoluteForwardDir = Vector3.zero;
    /// <summary>
    /// 현재 글로벌 쿨타임 값. 0이하 일때 정상작동 상태
    /// </summary>
    private float _globalCooltime = 0.0f;
	private bool _pause = false;
	public bool isPause { get { return _pause; } }
    /// <summary>
    /// 현재 캐릭터가 Teleport로 이동시 이동 좌표에 다른 캐릭터가 있으면 생성해 놓음
    /// </summary>
    private GameObject InfluenceObject = null;
#endregion

	#region Action Param
	/// <summary>
	/// 특수 스킬 타겟
	/// </summary>
	private Actor _specialSkillTarget = null;
	/// <summary>
	/// 도발 타겟
	/// </summary>
	private Actor _tauntTarget = null;
#endregion

    /// <summary>
    /// 어웨이크 FX 연결 시스템.
    /// </summary>
	private AwakeEffect _awakeEffect = new AwakeEffect();
	/// <summary>
	/// 핸들 정보
	/// </summary>
	private ActorHandle[] _handleArray = new ActorHandle[(int)ActorHandleType.End];
	/// <summary>
	/// 캐릭터 임시 HP바 정보.
	/// </summary>
	public ActorHPBar hpBarUI { get; private set; }
	/// <summary>
	/// 캐릭터 임시 다이얼로그 정보.
	/// </summary>
    public ActorDialog dialogUI { get; private set; }
	public ActorinfluanceContainer acotrInfluenceContainer
	{
		get
		{
			if (_actorInfluenceContainer != null)
			{
				return _actorInfluenceContainer;
			}
			return null;
		}
	}

	public bool isShowingSpecialBGEffect = false;

	private ActorinfluanceContainer _actorInfluenceContainer;
	#region handle
    /// <summary>
    /// 캐릭터 모델.
    /// </summary>
	public ActorModel actorModel { get { return (ActorModel)_handleArray[(int)ActorHandleType.Model]; } }
	/// <summary>
	/// 이벤트 처리 정보
	/// </summary>
    public ActorEventHandle eventHandle { get { return (ActorEventHandle)_handleArray[(int)ActorHandleType.Event]; } }
	/// <summary>
	/// 캐릭터의 스테이터스 핸들.
	/// </summary>
	public ActorStatus actorStatus { get { return (ActorStatus)_handleArray[(int)ActorHandleType.Status]; } }
	/// <summary>
	/// 캐릭터 상태 조건 처리를 위한 핸들.
	/// </summary>
	public ActorAbility actorAbility { get { return (ActorAbility)_handleArray[(int)ActorHandleType.Ability]; } }
	/// <summary>
	/// 캐릭터 애니메이션 처리를 위한 핸들.
	/// </summary>
    public ActorAnimation actorAnimation { get { return (ActorAnimation)_handleArray[(int)ActorHandleType.Animation]; } }
	/// <summary>
	/// 캐릭터 이동 처리를 위한 핸들.
	/// </summary>
	public ActorMove actorMove { get { return (ActorMove)_handleArray[(int)ActorHandleType.Move]; } }
	/// <summary>
	/// 캐릭터 특수스킬 대미지 처리를 위한 핸들.
	/// </summary>
	public ActorAttack actorAttack { get { return (ActorAttack)_handleArray[(int)ActorHandleType.Attack]; } }
	/// <summary>
	/// 캐릭터 FX 처리를 위한 핸들.
	/// </summary>
	public ActorEffect actorEffect { get { return (ActorEffect)_handleArray[(int)ActorHandleType.Effect]; } }
	/// <summary>
	/// 캐릭터 스킬 사용 처리를 위한 핸들.
	/// </summary>
	public ActorSkill actorSkill { get { return (ActorSkill)_handleArray[(int)ActorHandleType.Skill]; } }
	/// <summary>
	/// 캐릭터 영향을 주는 조건 처리를 위한 핸들.
	/// </summary>
	public ActorAffect actorAffect { get { return (ActorAffect)_handleArray[(int)ActorHandleType.Affect]; } }
	/// <summary>
	/// 캐릭터 투사체 변경을 위한 핸들.
	/// </summary>
	public ActorProjectile actorProjectile { get { return (ActorProjectile)_handleArray[(int)ActorHandleType.Projectile]; } }
	/// <summary>
	/// 캐릭터 사운드 변경을 위한 핸들.
	/// </summary>
	public ActorSound actorSound { get { return (ActorSound)_handleArray[(int)ActorHandleType.Sound]; } }
	#endregion
	#region get / set property
	/// <summary>
	/// 캐릭터에 대한 고유 ID를 리턴합니다.
	/// </summary>
	public int actorID { get { return _actorID; } }
	public int bundleID { get { return Helper_Actor.GetBundleID(_actorID); } }
	/// <summary>
	/// 캐릭터 등급.
	/// </summary>
	public int actorLevel { get { return _actorLevel; } }
	public int actorAwakeLevel { get { return _awakeLevel; } }
	public int leaderSkill { get { return _leaderSkill; } }
	public int transLevel { get { return Helper_Actor.GetTransLevel(_transCount, _actorLevel); } }
	public int transCount { get { return _transCount; } }
	/// <summary>
	/// 해당 캐릭터가 전투에 소속될때 가지고 있었던 임시 고유 ID.
	/// </summary>
	public int battleActorUniqueID { get { return _battleActorUniqueID; } }

    public void AddActorFlag(ActorFlag _flag)
    {
        _actorFlag |= _flag;
    }

    public void RemoveActorFlag(ActorFlag _flag)
    {
        _actorFlag &= ~_flag;
    }

    public bool IsActorFlag(ActorFlag _flag)
    {
        return (_actorFlag & _flag) == 0 ? false : true;
    }

    public ActorFlag GetActorFlag()
    {
        return _actorFlag;
    }

    public void AddPropertyFlag(ActorPropertyFlag _flag)
    {
        _propertyFlag |= _flag;
    }

    public void RemovePropertyFlag(ActorPropertyFlag _flag)
    {
        _propertyFlag &= ~_flag;
    }

    public bool IsPropertyFlag(ActorPropertyFlag _flag)
    {
        return (_propertyFlag & _flag) == 0 ? false : true;
    }

	#region pause
	private bool pause
	{
		get { return _pause; }
		// OnChangedPause fires only on a real change, so repeated PauseInc calls do not re-notify
		// listeners. Release writes _pause directly, so no event fires when an actor is released.
		set
		{
			if(_pause != value)
			{
				_pause = value;
				eventHandle.OnChangedPause(_pause);
			}
		}
	}
	private List<Actor> pause_occur_list = new List<Actor>();
	/// <summary>
	/// Pause is reference counted by the actor that caused it. Each occurring actor is stored once,
	/// so calling this twice with the same actor still needs only one PauseDec to undo it.
	/// </summary>
	public void PauseInc( Actor occurActor )
	{
		if( false == pause_occur_list.Contains(occurActor) )
		{
			pause_occur_list.Add( occurActor );
		}
		pause = true;
	}

	/// <summary>
	/// Pause only clears once every occurring actor has been removed. Passing an actor that was
	/// never added changes nothing, unless the list is already empty, in which case pause is turned
	/// off.
	/// </summary>
	public void PauseDec( Actor occurActor )
	{
		if( true == pause_occur_list.Contains(occurActor) )
		{
			pause_occur_list.Remove( occurActor );
		}
		if( pause_occur_list.Count <= 0 )
		{
			pause = false;
		}
	}
	/// <summary>
	/// This drops all pause sources at once. Use it when the sources can no longer call PauseDec
	/// themselves.
	/// </summary>
	public void ClearPauseList()
	{
		pause_occur_list.Clear();
		pause = false;
	}
#endregion

	/// <summary>
	/// 캐릭터의 정적 정보입니다.
	/// </summary>
	public GDS_ClientDefine.GDS_Actor actorScript { get { return _actor_script; } }
	/// <summary>
	/// 클래스에 대한 정의 정보입니다.
	/// </summary>
	public GDS_ClientDefine.GDS_ActorClass classScript { get { return _class_script; } }
	/// <summary>
	/// 캐릭터의 처형 상태 여부입니다.
	/// </summary>
	public bool isDie { get { return curState == ActorStateType.Die ? true : false; } }
	/// <summary>
	/// 해당 캐릭터가 일반 공격을 사용하고 있는지 여부를 결정합니다.
	/// true 일때 전투 종료 여부를 판단할때 예외상황이 발생하지 않습니다.
	/// </summary>
	public bool isGlobalCooling { get { return _globalCooltime > 0f; } }
	public void ResetGlobalCooltime()
	{
		_globalCooltime = 0.1f;
	}
	public bool isUserControl { get { return isPlayerType && !isEventActor; } }
	public bool isPlayerType { get { return _actorType == ActorType.Player; } }
	public bool isEnemyType { get { return !isPlayerType; } }
	public bool isEventActor { get { return IsActorFlag(ActorFlag.EventActor); } }
	public bool isFriendActor { get { return IsActorFlag(ActorFlag.Friend); } }
	public bool isBossActor { get { return isEnemyType && IsActorFlag(ActorFlag.Boss); } }
    /// <summary>
    /// 현재 캐릭터의 내부 로직에 의해 이동이 불가능하게 제한되는 상태를 설정합니다.
    /// </summary>
    public bool IsDontMoveState()
    {
        // 영구 고정 상태 사용 (매뉴얼 컨트롤 관련 사용 하기 위함)
        if (Helper_Actor.IsNoMove(actorScript))
        {
            return true;
        }
        if (actorAffect.HasDontMoveCondition())
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 에너지 충전이 불가능한 상태를 설정합니다.
    /// 캐릭터의 Ai 상태와는 별도로 처리되는 상황에 대한 에너지 충전 상태를 결정합니다.
    /// </summary>
    public bool IsDontEnergyChargingTime()
    {
        if (!IsPlaying)
        {
            return true;
        }
        if (pause)
        {
            return true;
        }
        if (curState == ActorStateType.Die)
        {
            return true;
        }
        if (actorAffect.HasDontAttackCondition())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 일반 스킬 사용 실행이 불가능한 상태를 설정합니다.
    /// </summary>
    public bool IsDontAttackState()
    {
        switch (curState)
		{
		case ActorStateType.Moving:
		case ActorStateType.Die:
		case ActorStateType.MovingNextBattleField:
			return true;
		default:
			if( actorAffect.HasDontAttackCondition() == true )
			{
				return true;
			}
		
			return false;
		}
    }
    /// <summary>
    /// 액티브 스킬 사용 실행이 불가능한 상태를 설정합니다.
    /// </summary>
    public bool IsDontSkillState()
    {
        switch (curState)
		{
		case ActorStateType.Moving:
		case ActorStateType.Die:
		case ActorStateType.MovingNextBattleField:
			return true;
		default:
			if (actorAffect.HasDontSkillCondition() == true)
			{
				return true;
			}
		
			return false;
		}
    }
	public ActorType actorType
	{
		get { return _actorType; }
		// forwardDir is reset to the team direction on every assignment, even an unchanged one.
		// The target clear and the team event fire only when the type actually changes.
		set
		{
			if (_actorType != value)
			{
				_actorType = value;
				actionTarget = null;
				// The team direction comes from the battle stage, so _battleStage must be set
				// before actorType is assigned. Otherwise the fallback of +x for Player and -x for
				// others is used.
				_absoluteForwardDir = GetAbsoluteFowardDir();
				eventHandle.OnChangedActorType(_actorType);
			}
			forwardDir = _absoluteForwardDir;
		}
	}
	/// <summary>
	/// 현재 캐릭터는 동작하는 상황에 따라 접근할 방향이 결정된다.
	/// </summary>
	public Actor actionTarget
	{
		get { return _actionTarget; }
		// The die listener is moved from the old target to the new one, so at most one
		// subscription is held. Setting the same target again does nothing, including no rotation
		// and no skill-state check.
		set
		{
			if (_actionTarget != value)
			{
				if (null != _actionTarget)
				{
					_actionTarget.eventHandle.eventDie -= OnEvent_Die_ActionTarget;
				}

				_actionTarget = value;
				eventHandle.OnChangedTarget(_actionTarget);

				if (null != _actionTarget)
				{
					// Facing is only turned toward a non-null target. Clearing the target keeps
					// the current facing.
					RotationToActor(value);
					_actionTarget.eventHandle.eventDie += OnEvent_Die_ActionTarget;
				}
				actorSkill.CheckSkillState();
			}
		}
	}
	/// <summary>
	/// 캐릭터의 특수 스킬 타켓 정보.
	/// </summary>
	public Actor specialSkillTarget
	{
		get { return _specialSkillTarget; }
		// Unlike actionTarget, this setter has no equality guard. Re-assigning the same actor
		// unsubscribes and resubscribes, and fires OnChangedSpecialSkillTarget again.
		set
		{
			if (null != _specialSkillTarget)
			{
				_specialSkillTarget.eventHandle.eventDie -= OnEvent_Die_SpecialSkillTarget;
			}
			_specialSkillTarget = value;
			eventHandle.OnChangedSpecialSkillTarget(_specialSkillTarget);
			if (null != _specialSkillTarget)
			{
				_specialSkillTarget.eventHandle.eventDie += OnEvent_Die_SpecialSkillTarget;
			}
		}
	}
	/// <summary>
	/// 캐릭터의 도발 상태 타겟 정보.
	/// </summary>
	public Actor tauntTarget
	{
		get { return _tauntTarget; }
		set
		{
			if (_tauntTarget != value)
			{
				if (null != _tauntTarget)
				{
					_tauntTarget.eventHandle.eventDie -= OnEvent_Die_TauntTarget;
				}

				_tauntTarget = value;
				eventHandle.OnChangedTauntTarget(_tauntTarget);

				if (null != _tauntTarget)
				{
					_tauntTarget.eventHandle.eventDie += OnEvent_Die_TauntTarget;
				}
			}
		}
	}
    /// <summary>
    /// 전장에 따른 절대 방향 값을 리턴합니다.
    /// </summary>
    public Vector3 absoluteForwardDir { get { return _absoluteForwardDir; } }
	/// <summary>
	/// 게임화면상에서 캐릭터가 바라보는 방향을 리턴합니다.
	/// </summary>
	public Vector3 forwardDir
	{
		get { return _transform.forward; }
		// A zero vector, or a value equal to the current forward, is ignored. The direction is
		// flattened onto the XZ plane before it is used, so the model never tilts.
		set
		{
			// 전달 받는 방향이 영벡터가 아니고, 현재 방향정보와 새로 전달 받은 방향정보가 일치하지 않는 경우만 처리합니다.
			if (false == value.Equals(Vector3.zero) && false == value.Equals(_transform.forward))
			{
				Vector3 dir = value;
				dir.y = 0f;
				dir.Normalize();

				// Actors flagged as unable to move only face their team direction or its exact
				// opposite. The sign of the dot product picks which one, so a target behind them
				// flips them a full 180 degrees.
				if (true == Helper_Actor.IsNoMove(_actor_script))
				{
					// 방향 고정으로 판단될 경우, 내가 속한 팀의 각도로만 바라보도록 처리합니다.
					if (0f > Vector3.Dot(dir, _absoluteForwardDir))
					{
						_transform.forward = -_absoluteForwardDir;
					}
					else
					{
						_transform.forward = _absoluteForwardDir;
					}
				}
				else
				{
					_transform.forward = dir;
				}
				// The model mirroring is refreshed after every real facing change so the sprite or
				// model side matches the new forward.
				actorModel.UpdateModelMirroring();
			}
		}
	}
#endregion
    #region Initailize / Release
	/// <summary>
	/// The influence container is emptied first so objects left over from an earlier use of this
	/// pooled actor do not persist. Without a stage, nothing is set up and false is returned.
	/// </summary>
	public bool Init(BattleStage _battle_stage, ActorType _actor_type, BattleActorData _data, FSMState<Actor> _default_state)
	{

		if (acotrInfluenceContainer != null)
		{
			acotrInfluenceContainer.RemoveAllToPool();
		}

		_battleStage = _battle_stage;
		if (null != _battleStage)
		{
			actorServerSerial = _data.actorSerial;
			slotIndex = _data.slotIndex;
			startPosIndex = _data.fixedFieldPosIndex;

			Vector3 startPosition = _battleStage.curBattleField.GetStartPosition(_actor_type, startPosIndex, isEventActor);

			if (true == InitActor(_data.actorID, _data.actorLevel, _data.awakeLevel, _actor_type, startPosition, 
				_data.GetAwakeArray(), _data.GetRuneArray(), _data.GetAccessoryArray(),
				_default_state, _data.inFieldRatioAttackPower, _data.inFieldRatioMagicPower, _data.inFieldRatioMaxHP,
				_data.inFieldRatioEnergyRegen, _data.inFieldRatioDefense, _data.inFieldRatioResist,_data.leaderSkill, _data.transCount))
			{
				// A unique ID is drawn from the stage only after InitActor succeeds, and the actor
				// is then parented under the stage.
				_battleActorUniqueID = _battleStage.popBattleActorUniqueID;
				_transform.SetParent(_battleStage.stageTransform);
				return true;
			}
		}
		else if (Debug.isDebugBuild)
		{
			Debug.LogError("invalid battlestage");
		}

		return false;
	}

	/// <summary>
	/// 캐릭터의 정적 정보, 장비, 전장 비율을 설정하고 핸들을 초기화합니다.
	/// 핸들 초기화(모델 로드 포함)에 실패하면 false를 리턴합니다.
	/// </summary>
	private bool InitActor(int _actor_id, int _actor_level, int _awake_level, ActorType _actor_type, Vector3 _start_position,
		AwakeInfo[] _awake_array, RuneAbilityInfo[] _rune_array, AccessoryAbilityInfo[] _accessory_array,
		FSMState<Actor> _default_state, float _ratio_attack_power, float _ratio_magic_power, float _ratio_max_hp,
		float _ratio_energy_regen, float _ratio_defense, float _ratio_resist, int _leader_skill, int _trans_count)
	{
		_actor_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_actor_id);
		if (null == _actor_script)
		{
			if (Debug.isDebugBuild)
			{
				Debug.LogError("invalid actor id : " + _actor_id);
			}
			return false;
		}
		_class_script = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ActorClass>(_actor_script.ClassType);

		_actorID = _actor_id;
		_actorLevel = _actor_level;
		_awakeLevel = _awake_level;
		_leaderSkill = _leader_skill;
		_transCount = _trans_count;

		_awake_info_array = _awake_array;
		_rune_ability_array = _rune_array;
		_accessory_ability_array = _accessory_array;
		_rune_set_info.Apply(_actor_script, _rune_ability_array);
		_accessory_set_info.Apply(_actor_script, _accessory_ability_array);

		inFieldRatioAttackPower = _ratio_attack_power;
		inFieldRatioMagicPower = _ratio_magic_power;
		inFieldRatioMaxHP = _ratio_max_hp;
		inFieldRatioEnergyRegen = _ratio_energy_regen;
		inFieldRatioDefense = _ratio_defense;
		inFieldRatioResist = _ratio_resist;

		_transform.position = _start_position;
		actorType = _actor_type;

		if (false == InitHandle())
		{
			return false;
		}

		_awakeEffect.Init(_actor_script, _awakeLevel, _transform, actorModel.modelController, false);

		// 최초 상태는 유효성 검사(ChangeState) 없이 설정합니다.
		_FSM.Configure(this, _default_state);
		eventHandle.OnChangedActorState(curState);
		return true;
	}

	/// <summary>
	/// 핸들이 초기화되고 모델이 로드되면 전투를 진행할 수 있습니다.
	/// </summary>
	public bool IsReadyForPlay { get { return _initializedHandle && null != actorModel.modelController; } }

	public int actorMaxLevel { get { return Helper_Actor.GetActorMaxLevel(_actor_script, _transCount); } }

	public string GetName()
	{
		return (null != _actor_script) ? _actor_script.InName : string.Empty;
	}

	/// <summary>
	/// 캐릭터 머리 위에 대사를 _show_time 초 동안 보인다. 말풍선은 UI_Battle 번들의 ActorDialog.
	/// </summary>
	public void ShowDialog(string _text, float _show_time)
	{
		if (null == dialogUI)
		{
			GameObject go = AssetBundleManager.LoadAsGameObject(AssetBundlePath.UI_BATTLE + "/ActorDialog");
			dialogUI = (null != go) ? go.GetComponent<ActorDialog>() : null;
			if (null == dialogUI)
			{
				return;
			}
			dialogUI.transform.SetParent(_transform, false);
		}

		if (null != dialogUI.dialogText)
		{
			dialogUI.dialogText.text = _text;
		}
		dialogUI.gameObject.SetActive(true);
		StartCoroutine(OnProcess_HideDialog(dialogUI, _show_time));
	}

	System.Collections.IEnumerator OnProcess_HideDialog(ActorDialog _dialog, float _show_time)
	{
		yield return new WaitForSeconds(_show_time);
		if (null != _dialog && _dialog == dialogUI)
		{
			_dialog.gameObject.SetActive(false);
		}
	}

	public void ReleaseDialog()
	{
		if (null != dialogUI)
		{
			Destroy(dialogUI.gameObject);
			dialogUI = null;
		}
	}

	void ReleaseHUD_HPBar()
	{
		if (null != hpBarUI)
		{
			hpBarUI.Clear();
			Destroy(hpBarUI.gameObject);
			hpBarUI = null;
		}
	}

	/// <summary>
	/// 오브젝트 풀이 비워질 때 전투에 속하지 않은 캐릭터는 제거합니다.
	/// </summary>
	void OnEvent_ClearObjectPool()
	{
		if (null == _battleStage)
		{
			Destroy(gameObject);
		}
	}

    /// <summary>
    /// 리소스들을 정리합니다.
    /// </summary>
	public void Release()
	{
		_awakeEffect.Release();
		_FSM.ChangeState(null);
		curState = ActorStateType.None;
		ReleaseDialog();
		ReleaseHUD_HPBar();
		ReleaseHandle();

		isShowingSpecialBGEffect = false;

		_battleStage = null;

		_actorID = 0;
		_actorLevel = 0;
		_awakeLevel = 0;
		_leaderSkill = 0;
		_transCount = 0;
		_battleActorUniqueID = 0;
		_actor_script = null;
		_class_script = null;

		_actorType = ActorType.Unknown;
		_actionTarget = null;
		_globalCooltime = 0f;
		_pause = false;
		pause_occur_list.Clear();
		actorServerSerial = 0;

		_actorFlag = ActorFlag.None;
		_propertyFlag = ActorPropertyFlag.None;

		if (acotrInfluenceContainer != null)
		{
			acotrInfluenceContainer.RemoveAllToPool();
		}
	}
#endregion
#region FSM
	public void ChangeState(FSMState<Actor> e)
	{
		// A disabled, dead, unset (None) or scriptless actor refuses every transition. For that
		// reason revival must go through StartProcess_Revive while curState is Revive, not Die.
		if (false == IsValidActor())
		{
			if (Debug.isDebugBuild)
			{
				Debug.LogError(string.Format("Invalid Actor status. curState='{0}' tryState='{1}'", curState, e));
			}
			return;
		}

		// While mesmerized, only die, mes, idle, pause-struck and revive are accepted. Any other
		// request is dropped silently, so callers cannot tell that their state change was refused.
		if ( ActorStateType.Mesmerization == curState )
		{
			if ( (ActorFSM_Die.Instance != e) &&
				 (ActorFSM_Mes.Instance != e) &&
				 (ActorFSM_Idle.Instance != e) && 
				 (ActorFSM_PauseStruck.Instance != e ) && 
				 (ActorFSM_Revive.Instance != e) )
			{
				return;
			}
		}

		// The casting bar is closed only for mes and die, because those interrupt a cast. Other
		// transitions leave it visible.
		if (null != hpBarUI && hpBarUI.casting.isActiveCastingBar)
		{
			if (ActorFSM_Mes.Instance == e || ActorFSM_Die.Instance == e)
			{
				hpBarUI.casting.DeactiveCastingBar();
			}
		}

        _FSM.ChangeState(e);

        // This reports curState after _FSM.ChangeState, so the entered state is expected to have
        // written curState during the change.
        eventHandle.OnChangedActorState(curState);
	}
#endregion
#region actions
    /// <summary>
    /// 캐릭터들의 방향정보는 자신이 타겟으로 바라보는 방향을 조정한다.
    /// </summary>
    public void RotationToActor(Actor target)
	{
		if (null != target && this != target)
		{
			Vector3 dir = (target.actorTransform.position - _transform.position);
			dir.Normalize();

            // 현재 팀에 따른 방향 설정
            Vector3 absDir = dir.x > 0 ? Vector3.right : Vector3.left;
     
            forwardDir = GetLimitDegreeForward(absDir, dir, 45f);
        }
	}
    /// <summary>
    /// lockDegree is clamped to the range 0 to 90. When dstDir is more than lockDegree away from
    /// absDir, the result is absDir blended toward forward or back by lockDegree/90. With 45, that
    /// is halfway from right toward forward, about 45 degrees.
    /// </summary>
    private Vector3 GetLimitDegreeForward(Vector3 absDir, Vector3 dstDir, float lockDegree)
    {
        lockDegree = Mathf.Clamp(lockDegree, 0, 90f);
        Vector3 curDir = dstDir;

        float degree = Vector3.Angle(absDir, dstDir);
        if (degree > lockDegree)
        {
            // 팀의 방향 벡터가 카메라의 vertex back방향과 내적 값이 양수일 때,
            float lerpValue = ExtendMath.GetRatio(lockDegree, 0f, 90f);
            if( 0 < Vector3.Dot(Vector3.forward, dstDir) )
            {
                curDir = Vector3.Lerp(absDir, Vector3.forward, lerpValue);
            }
            else
            {
                curDir = Vector3.Lerp(absDir, Vector3.back, lerpValue);
            }
        }
        return curDir;
    }
    /// <summary>
    /// 내가 바라보는 방향을 상대에 대한 방향으로 바라봅니다.
    /// </summary>
    public void TeamFowardToActor(Actor target)
    {
        if (null != target)
        {
            if (this != target)
            {
                forwardDir = GetTeamFowardToActor(target);
            }
            else
            {
                // Facing oneself snaps to the nearest horizontal side. A dot product of exactly 0
                // picks left.
                float dot = Vector3.Dot(forwardDir, Vector3.right);
                forwardDir = (dot <= 0) ? Vector3.left : Vector3.right;
            }
        }
    }
    public Vector3 GetTeamFowardToActor(Actor target)
    {
        if (null != target && this != target)
        {
            // Equal x positions resolve to left.
            return actorTransform.position.x < target.actorTransform.position.x ? Vector3.right : Vector3.left;
        }
        return forwardDir;
    }
	#endregion
    /// <summary>
    /// This shared static buffer is refilled on every FindWeekElementEnemyOf call. Its contents are
    /// only valid until the next call from any actor.
    /// </summary>
    private static List<Actor> _target_dump_list = new List<Actor>();

    #region find action tartget

    /// <summary>
    /// 가까운 적 타겟 인덱스를 리턴합니다.
    /// </summary>
    public Actor FindNearEnemy()
    {
        Actor targetActor = null;

        if (null != _battleStage)
        {
			if( true == actorAffect.HasConditionByConditionType(GDE_ConditionType.Taunt) && 
				true == IsAttackerbleTarget( tauntTarget ) )
			{
				return tauntTarget;
			}
			
            List<Actor> list = _battleStage.GetActorList(GetActorTargetType());
            if (null != list)
            {
                int count = list.Count;
                // 99999 is the same sentinel GetDistance returns for invalid targets, so those
                // targets can never win. The result is null when nothing qualifies.
                float min_distance = 99999;
                for (int i = 0; i < count; i++)
                {
                    Actor actor = list[i];
                    if (this == actor)
                    {
						continue;
					}
					if(IsAttackerbleTarget( actor ))
					{
						float distance = GetDistance(actor);
						if (min_distance > distance)
						{
							targetActor = actor;
							min_distance = distance;
						}
						else if (min_distance == distance)
						{
							if (null != targetActor && targetActor.slotIndex > actor.slotIndex)
							{
								targetActor = actor;
							}
						}
					}
                }
            }
        }
        return targetActor;
    }

    /// <summary>
    /// 캐릭터 오브젝트 중 적 캐릭터 오브젝트 중 가까운 약점 속성의 타겟 인덱스를 리턴합니다.
    /// </summary>
    public Actor FindNearWeekElementEnemy()
    {
        return FindWeekElementEnemyOf(FindNearEnemy());
    }

    /// <summary>
    /// 해당 적 타겟을 중심으로 약점 속성의 타겟 인덱스를 리턴합니다.
    /// 값이 없다면 파라미터 값으로 전달받은 값을 리턴합니다.
    /// </summary>
    public Actor FindWeekElementEnemyOf(Actor nearTarget)
    {
        if (null != nearTarget)
        {
			Vector3 midPoint;
			midPoint = new Vector3();
			if(Helper_Actor.GetActorDumpListDistancePosition( this, nearTarget, ref midPoint) == true)
			{
				Helper_Actor.GetActorDumpListOfTarget(this, nearTarget, midPoint, _target_dump_list);
            
				List<Actor> weekTargetList = Helper_Actor.FindWeekElementTargetList(_target_dump_list, _actor_script.ElementType);

				int size = weekTargetList.Count;
				if (size > 0)
				{
					return weekTargetList[0];
				}
			}
        }
        return nearTarget;
    }
    #endregion
    /// <summary>
    /// 캐릭터 오브젝트 중 적 캐릭터의 수를 리턴합니다.
    /// </summary>
    public int GetEnemyCount()
    {
        if (null != battleStage)
        {
            return battleStage.GetValidActorCount(GetActorTargetType());
        }
        return 0;
    }
    /// <summary>
    /// 캐릭터가 공격할 대상 팀 정보를 리턴합니다.
    /// </summary>
    public ActorType GetActorTargetType()
    {
		// Under charm the target team flips to one's own side, matching IsEnemyTarget. An Unknown
		// type under charm falls through to the normal mapping and returns Unknown.
		if (true == actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Charm))
		{
			switch (actorType)
			{
				case ActorType.Player: return ActorType.Player;
				case ActorType.Enemy: return ActorType.Enemy;
				default: break;
			}
		}
		
        switch (actorType)
        {
			case ActorType.Player: return ActorType.Enemy;
            case ActorType.Enemy: return ActorType.Player;
        }
        return ActorType.Unknown;
    }
    /// <summary>
    /// 캐릭터에 대한 정보가 살아 있는 좀비 상태인지 체크합니다.
    /// </summary>
    public bool IsZombie()
    {
        if (isDie)
        {
            return false;
        }
        if (curState == ActorStateType.Revive)
        {
            return false;
        }
        if (actorStatus.GetCurHP() > 0)
        {
            return false;
        }
        return true;
    }
    #region valid action in target status

    /// <summary>
    /// 캐릭터가 유효한 상태인지 체크합니다.
    /// </summary>
    public bool IsValidActor()
    {
        if (false == this.enabled)
        {
            return false;
        }
        if (isDie)
        {
            return false;
        }
        if (ActorStateType.None == curState)
        {
            return false;
        }
        if (null == actorScript)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 캐릭터가 유효한 공격 대상자인지 체크한다.
    /// </summary>
    public bool IsAttackerbleTarget(Actor target)
    {
		if (null != target)
		{
			if (false == target.IsValidActor())
			{
				return false;
			}
			if( false == IsEnemyTarget( target ) )
			{
				return false;
			}
			if( true == target.IsEventProcessing() )
			{
				return false;
			}
            if( target.curState == ActorStateType.Revive )
            {
                return false;
            }
            if (target.actorAffect.HasDontAttackMeCondition())
            {
                return false;
            }
			if( target.actorAnimation.HasImmuneSync() )
			{
				return false;
			}
			return true;
		}
		return false;
    }

    /// <summary>
    /// Sides are compared only by isPlayerType. Every non-Player type counts as the same side.
    /// </summary>
    bool IsEnemyTarget(Actor target)
    {
        if (true == actorAffect.HasConditionByConditionType(GDE_ConditionType.CC_Charm))
        {
            return isPlayerType == target.isPlayerType;
        }

        return isPlayerType != target.isPlayerType;
    }

    /// <summary>
    /// 현재 캐릭터가 씬 연출 처리 상황인지 체크합니다.
    /// </summary>
    public bool IsEventProcessing()
	{
		switch( curState )
		{
		case ActorStateType.MovingNextBattleField:
		case ActorStateType.Event: return true;
		}
		return false;
	}
    /// <summary>
    /// 캐릭터에 어빌리티효과를 처리할수 있는 상황인지 여부를 체크
    /// </summary>
    public bool IsUsableActiveSkillEffect()
    {
     	if( ActorStateType.ActiveSkill == curState ||  ActorStateType.SpecialSkill == curState )
     	{
     		return true;
     	}
     	return false;
    }
    /// <summary>
    /// 캐릭터에 리스트럭쳐 효과를 처리할수 있는 상황인지 여부를 체크.
    /// </summary>
    public bool IsUsableStruckOfActiveSkillEffect()
    {
		return true;
    }
	#endregion
	/// <summary>
	/// 매개변수로 전달된 캐릭터와의 거리 정보를 리턴합니다.
	/// </summary>
	public float GetDistance(Actor target)
	{
		if (null != target && target.IsValidActor())
		{
            float x = actorTransform.position.x;
            float target_x = target.actorTransform.position.x;
            float distance = Mathf.Abs(x - target_x) - (target.actorScript.ActorRadius * target.actorScript.ModelScale);

            if (distance < 0f)
            {
                distance = 0f;
            }
            return distance;
		}

		return 99999f;
	}

	/// <summary>
	/// 다른 캐릭터의 다음 좌표로 리스토어 해줍니다.
	/// </summary>
	public void RestorePosition(Actor target)
	{
		if (null != target)
		{
			// 타겟의 위치로부터 타겟의 절대 방향으로 공격 거리만큼 떨어진 위치에 조작 캐릭터를 놓아둔다.
			Vector3 targetPosition = target.actorTransform.position;
			// The actor is placed one attack range in front of the target along the target's team
			// direction.
			Vector3 nextPosition = targetPosition + target.absoluteForwardDir * actorStatus.GetAttackRange();
			actorTransform.position = nextPosition;
		}
	}

    /// <summary>
    /// 캐릭터 Die 후처리.
    /// </summary>
    public void StartProcess_Die()
    {
        if (ActorStateType.Die == curState)
        {
			if( null != eventHandle )
			{
				eventHandle.OnDie();
			}

			if (null != battleStage)
            {
                battleStage.OnCheckResult(actorType);
            }

			float _remove_delay_time = GetRemoveDelayTime();
			if( 0 <= _remove_delay_time )
			{
				StartCoroutine(OnProcess_Die(_remove_delay_time));
			}
        }
    }
	/// <summary>
	/// 캐릭터 Revive 후처리
	/// </summary>
	public void StartProcess_Revive()
	{
		if (ActorStateType.Revive == curState)
		{
			// Revival always waits 3 s, then plays the effect and sound, restores status, and
			// returns to idle.
			StartCoroutine(OnProcess_Revive(3.0f));
		}
	}
	/// <summary>
	/// 캐릭터에 연관된 UI 정보를 표시합니다.
	/// </summary>
	public void ShowHUD()
	{
		if (null != hpBarUI)
		{
			hpBarUI.SetVisible( true, false);
		}
	}
	/// <summary>
	/// 캐릭터가 사멸했을때 연관된 UI 정보를 세팅합니다.
	/// </summary>
	public void HideHUD()
	{
		if (null != hpBarUI)
		{
			hpBarUI.SetVisible(false, false);
		}
		ReleaseDialog();
	}
    /// <summary>
    /// 2 s is used only when no stage is set.
    /// </summary>
    float GetRemoveDelayTime()
    {
        if (null != battleStage)
        {
            if (isBossActor)
            {
                return battleStage.bossRemoveDelayTime;
            }
            else
            {
                return battleStage.actorRemoveDelayTime;
            }
        }
        return 2.0f;
    }
	IEnumerator OnProcess_Die( float _remove_delay_time )
	{
		// With a delay of 0, removal is immediate and the die material is skipped. Otherwise
		// removal comes after the delay plus 3 s of the die material.
		if (_remove_delay_time > 0)
		{
			yield return new WaitForSeconds(_remove_delay_time);

			actorModel.ApplyMaterial_Die();

            yield return new WaitForSeconds(3.0f);
		}

		if (null != _battleStage)
		{
			_battleStage.RemoveActor(this);
		}
	}
	IEnumerator OnProcess_Revive(float _revive_wait_time)
	{
		if (_revive_wait_time > 0)
		{
			yield return new WaitForSeconds(_revive_wait_time);
        }

		actorEffect.OnFireEffect(FireEffectInfo.GetInfo("resurrection_skill_01", BONE_TYPE.Bip001_Footsteps, true,
			EFFECT_ATTACH_TYPE.ONCE_POSITION, EFFECT_FORWARD_TYPE.TEAM, Vector3.zero, Vector3.zero, 1.0f,
			actorScript.ActorRadius, actorScript.ModelScale));

		actorSound.OnFireSound(FireSoundInfo.GetInfo(AssetBundleType.SoundCommon, "m_spell_hit_light03", actorScript.Bundle));

		actorStatus.Revive();
		// Status is revived before the change to Idle. curState is still Revive here, which
		// ChangeState accepts as a valid state.
		ChangeState(ActorFSM_Idle.Instance);
	}
    void Awake()
    {
        // The transform, FSM and handles are created once per object lifetime, separate from Init
        // and Release, so a pooled actor can be re-initialized many times.
        _transform = GetComponent<Transform>();

		// FiniteStateMachine Create
        _FSM = new FiniteStateMachine<Actor>();

        teleportHitTarget = new TeleportHitTarget(this);

		AwakeHandle();
		AwakeInfluenceContainer();
    }
    // 주의: Destroy 시점이 Destroy(gameObject) 시점과 다름
    void OnDestroy()
    {
		DestoryHandle();

        teleportHitTarget = null;
		_transform = null;
		_actor_script = null;
		_class_script = null;
		_FSM = null;
	}

	/// <summary>
	/// The pool-clear subscription follows the enabled state, so only enabled actors react to the
	/// pool being cleared.
	/// </summary>
	private void OnEnable()
	{
		ObjectPoolMgr.eventClearObjectPool += OnEvent_ClearObjectPool;
	}

	private void OnDisable()
	{
		ObjectPoolMgr.eventClearObjectPool -= OnEvent_ClearObjectPool;
	}

    public void UpdateActor(float _delta_time)
	{
		// Nothing advances until InitHandle has set _initializedHandle. Release clears it again,
		// so a released actor that is still pooled and enabled does no per-frame work.
		if( _initializedHandle )
		{
			if( false == _pause )
			{
				// The global cooltime only falls while not paused. ResetGlobalCooltime sets it to
				// 0.1, so isGlobalCooling reads true for about 0.1 s of unpaused time.
				if (_globalCooltime > 0)
				{
					_globalCooltime -= _delta_time;
				}

				// 사망 / 액션 상태값이 불가능한 캐릭터의 시간을 조정합니다.
                if (Helper_Skill.CheckUseSkillActor(this))
				{
					_delta_time *= 1.0f;
				}
			}
			else
			{
				// 5% 처리
				_delta_time *= 0.05f;
			}
			
			// While paused, the state machine, handles and awake effect still advance, but at 5%
			// of the frame time, so a 0.1 s frame counts as 0.005 s. The global cooltime does not
			// count down at all while paused.
			_FSM.Update(_delta_time);
			UpdateHandle(_delta_time);
			_awakeEffect.Update(_delta_time);
		}
	}
    /// <summary>
    /// 전장에 따른 절대 방향 값을 리턴합니다.
    /// </summary>
    Vector3 GetAbsoluteFowardDir()
    {
        if (null != _battleStage)
        {
            return _battleStage.GetForwardDir(_actorType);
        }
        else if (Debug.isDebugBuild)
        {
            Debug.Log("invalid battleStage");
        }
        // 뎀미 처리
        return (ActorType.Player == _actorType) ? new Vector3(1f, 0f, 0f) : new Vector3(-1f, 0f, 0f);
    }
    /// <summary>
    /// 타겟으로 하는 액션 캐릭터가 사망 이벤트를 날릴 시 처리.
    /// </summary>
    void OnEvent_Die_ActionTarget(Actor target)
    {
        // 액션 타겟을 초기화 한다.
        actionTarget = null;
    }
	/// <summary>
	/// 타겟으로 하는 액션 캐릭터가 사망 이벤트를 날릴 시 처리.
	/// </summary>
	void OnEvent_Die_SpecialSkillTarget(Actor target)
	{
		// 액션 타겟을 초기화 한다.
		specialSkillTarget = null;
	}
	/// <summary>
	/// 타겟으로 하는 액션 캐릭터가 사망 이벤트를 날릴 시 처리.
	/// </summary>
	void OnEvent_Die_TauntTarget(Actor target)
	{
		// 액션 타겟을 초기화 한다.
		tauntTarget = null;
	}
#region Mecro handle
	/// <summary>
	/// Every handle slot is filled before any Awake call runs, so a handle can reach its siblings
	/// while it awakens. Adding an ActorHandleType without a matching line here leaves a null slot,
	/// and the Awake loop fails on it.
	/// </summary>
	void AwakeHandle()
	{
		if (false == _awakeHandle)
		{
			_handleArray[(int)ActorHandleType.Model] = new ActorModel(this);
			_handleArray[(int)ActorHandleType.Event] = new ActorEventHandle(this);
			_handleArray[(int)ActorHandleType.Status] = new ActorStatus(this);
			_handleArray[(int)ActorHandleType.Ability] = new ActorAbility(this);
			_handleArray[(int)ActorHandleType.Animation] = new ActorAnimation(this);
			_handleArray[(int)ActorHandleType.Move] = new ActorMove(this);
			_handleArray[(int)ActorHandleType.Attack] = new ActorAttack(this);
			_handleArray[(int)ActorHandleType.Effect] = new ActorEffect(this);
			_handleArray[(int)ActorHandleType.Skill] = new ActorSkill(this);
			_handleArray[(int)ActorHandleType.Affect] = new ActorAffect(this);
			_handleArray[(int)ActorHandleType.Projectile] = new ActorProjectile(this);
			_handleArray[(int)ActorHandleType.Sound] = new ActorSound(this);

			int size = _handleArray.Length;
			for (int i = 0; i < size; i++)
			{
				_handleArray[i].Awake();
			}
			_awakeHandle = true;
		}
	}

	void AwakeInfluenceContainer()
	{
		if (null == _actorInfluenceContainer)
		{
			InfluenceObject = new GameObject("actorInfluence");
			InfluenceObject.transform.SetParent(transform);

			InfluenceObject.AddComponent<ActorinfluanceContainer>();
			_actorInfluenceContainer = InfluenceObject.GetComponent<ActorinfluanceContainer>();
		}
	}
	void DestoryHandle()
	{
		if (_awakeHandle)
		{
			int size = _handleArray.Length;
			for (int i = 0; i < size; ++i)
			{
				if (null != _handleArray[i])
				{
					_handleArray[i].Release();
					_handleArray[i].Destory();
					_handleArray[i] = null;
				}
			}
			_awakeHandle = false;
		}
	}
	/// <summary>
	/// The flag is set before the loop runs. A failing Init returns false but keeps
	/// _initializedHandle true, so later calls skip initialization and return true.
	/// </summary>
	private bool InitHandle()
	{
		if (_awakeHandle && false == _initializedHandle)
		{
			_initializedHandle = true;

			int size = _handleArray.Length;
			for (int i = 0; i < size; ++i)
			{
				if (false == _handleArray[i].Init())
				{
					return false;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Handles are released, not destroyed, so they stay allocated for reuse. DestoryHandle is what
	/// frees them.
	/// </summary>
	private void ReleaseHandle()
	{
		if (_initializedHandle)
		{
			_initializedHandle = false;

			int size = _handleArray.Length;
			for (int i = 0; i < size; ++i)
			{
				_handleArray[i].Release();
			}
		}
	}
	private void UpdateHandle(float _delta_time)
	{
		int size = _handleArray.Length;
		for (int i = 0; i < size; i++)
		{
			_handleArray[i].Update(_delta_time);
		}
	}
	#endregion
}
