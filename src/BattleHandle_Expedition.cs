/*
 * Drives the client side of an expedition, a run of several stages whose state, weather, map and
 * chosen supply come from the server and are kept here between stages. Init seeds the handler from
 * the saved player record. The start checks and RequestStartBattle then send a game-start or
 * continue request, and the matching Recv_ handlers update curExpeditionState, the enemy teams and
 * the starting field before handing control back to the base battle flow. Supplies are held as one
 * data-sheet row per supply type and are upgraded through a confirm box, a request and its answer.
 * The player team keeps active slots first and reserves after them, and the summon helpers swap
 * living reserves into emptied active slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoDefine.GameProtocol;

/// <summary>
/// Values are cast straight from the server's playState in Init, so the numbers must stay in step
/// with the server.
/// </summary>
public enum BattleState_Expedition
{
	None = 0,//최초인 경우
	GameStart = 1,//게임이 시작된경우(원정 정보를 받은상태)
	StageStart = 2,//스테이지가 시작된 경우
	StageFinish = 3,//스테이지가  Win으로 끝난경우
	StageFinishLose = 4,//스테이지가 Lose로 끝난경우
	Clear = 5,//원정이 클리어한경우(최종스테이지 까지 클리어한 경우)
	Giveup = 6,//원정을 포기한경우
	Max,
};

public sealed partial class BattleHandle_Expedition : BattleHandle
{
	public const int STAGE_MAX_COUNT = 12;
	public const int ENEMY_TEAM_COUNT = 3;

	/// <summary>
	/// Drives every branch below: None means not yet started, GameStart through StageFinishLose
	/// mean a run in progress, and Clear or Giveup block entry.
	/// </summary>
	public BattleState_Expedition curExpeditionState;
    
	public int lastSupplyCooltime;//Stage가 서로 이어질때 필요하다.
	/// <summary>
	/// Reset to zero on game start and raised by one on each stage continue; GetContinuePrice
	/// multiplies the price increment by it.
	/// </summary>
	public int lastContinueCount;//Stage가 서로이어질때 필요하다
	public int lastPlayerEnergy;//Stage가 서로이어질때 필요하다
	public int lastEnemyEnergy;//Stage가 서로이어질때 필요하다

	long lastResetTime;//마지막 리셋 시간
	            
	public bool isWaitingNextBattle = false;//사용자가 다음 전장으로 진행될때 Ready가 true가 되고 Start를 요청하면 false가 된다.
	public bool isSavedContinueFlag = false; // 부분 이어하기가 진행중이다.
	public bool isRefreshPlayingTeam = false;
	/// <summary>
	/// Set when an upgrade request is sent and cleared when its answer arrives; while it is set,
	/// IsValidUpgradeSupply refuses further upgrades.
	/// </summary>
	public bool isSendSupplyUpgrade = false;

	/// <summary>
	/// Holds 15 slots after ResetMyTeam: the first TEAM_VALID_ACTOR_MAX_COUNT are active slots, and
	/// the rest are reserves that the summon helpers pull forward.
	/// </summary>
	public BattleActorDataGroup myTeamData = new BattleActorDataGroup();//자기 팀
	/// <summary>
	/// One group per enemy team from the last start or continue answer, indexed in the order the
	/// server listed them.
	/// </summary>
	public List<BattleActorDataGroup> enemyTeamDataList = new List<BattleActorDataGroup>();//적

	//Need SendInfo
	int _curBattleFieldIndex = 0;
	/// <summary>
	/// Stages of the current map sorted by StageID, so _curBattleFieldIndex indexes them directly.
	/// </summary>
	List<GDS_ClientDefine.GDS_ExpeditionStage> _expeditionStageGroup;
	GDS_ClientDefine.GDS_ExpeditionSupply _selectedSupply = null;//선택한 하늘의 축복
	GDS_ClientDefine.GDS_ExpeditionWeather _expeditionWeather = null;//원정날씨

	/// <summary>
	/// Holds at most one row per supply type; adding a row of a type already held replaces it, and
	/// that replacement is how an upgrade takes effect.
	/// </summary>
	Dictionary<GDE_SupplyType,GDS_ClientDefine.GDS_ExpeditionSupply> _supplyDic = new Dictionary<GDE_SupplyType, GDS_ClientDefine.GDS_ExpeditionSupply>();
	/// <summary>
	/// Highest SupplyLevel found per type in the supply sheet, filled by Init_SupplyMaxLevel.
	/// </summary>
	Dictionary<GDE_SupplyType,int> _max_level = new Dictionary<GDE_SupplyType, int>();

	//event
	public static event System.Action<ActorType, int, BattleActorData, ActorFlag> eventSummonNextActor;
	public static event Action eventUpdateExpeditionInfo;//원정 정보를 최신화한 경우에 발생하는 이벤트
	public static event Action<int> eventSelectedSupply;
	public static event Action<int, int> eventSupplyUpgrade;
	
	public BattleHandle_Expedition() : base( GDE_MapType.Expedition ){}

	//******************************************* Property
	public override BattleTeamType battleTeamType { get { return BattleTeamType.Expedition; } }
	/// <summary>
	/// Field IDs are 1-based and the stored index is 0-based: setting 3 stores index 2, and reading
	/// gives the index plus one.
	/// </summary>
	public int startBattleFieldID{get{ return _curBattleFieldIndex +1 ;}set{_curBattleFieldIndex = value - 1;}}

	public List<GDS_ClientDefine.GDS_ExpeditionStage> curExpeditionStageGroup{get{ return _expeditionStageGroup;}}

	/// <summary>
	/// 지금 전장의 원정 스테이지(스테이지 묶음이 없으면 null).
	/// </summary>
	public GDS_ClientDefine.GDS_ExpeditionStage curExpeditionStage
	{
		get
		{
			// Returns null rather than throwing when no stage list exists or the index runs past
			// it, for example index 4 with only 4 stages.
			if (null == _expeditionStageGroup || _curBattleFieldIndex < 0 || _curBattleFieldIndex >= _expeditionStageGroup.Count)
				return null;
			return _expeditionStageGroup[_curBattleFieldIndex];
		}
	}

	/// <summary>
	/// 맵이 바뀌면 그 맵의 원정 스테이지들을 스테이지 순서로 묶는다.
	/// </summary>
	protected override void OnChangedCurMap(int _map_id)
	{
		// A fresh list is made before the early return, so after any map change the group is empty
		// rather than null or stale when the sheet reader is missing or the map ID is 0.
		_expeditionStageGroup = new List<GDS_ClientDefine.GDS_ExpeditionStage>();
		GDS_ClientReader.GDS_ExpeditionStageMgr reader = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ExpeditionStageMgr>();
		if (null == reader || 0 == _map_id)
			return;

		foreach (GDS_ClientDefine.GDS_ExpeditionStage stage in reader.DataList.Values)
		{
			if (null != stage && stage.MapID == _map_id)
				_expeditionStageGroup.Add(stage);
		}
		// Sorting by StageID makes list position match battle field order, which
		// curExpeditionStage and startBattleFieldID rely on.
		_expeditionStageGroup.Sort((a, b) => a.StageID.CompareTo(b.StageID));
	}

	/// <summary>
	/// The setter keeps only the remainder by 1000 as the supply type and takes whatever level of
	/// that type _supplyDic holds, so 1002 and 2 both select the held row of type 2. The event then
	/// reports that row's ID, or 0 when the type is not held.
	/// </summary>
	public int selectedSupplyID{get{return _selectedSupply != null ? _selectedSupply.ID : 0;}set{_selectedSupply = GetSupply((GDE_SupplyType)(value%1000)); if(eventSelectedSupply != null) eventSelectedSupply(selectedSupplyID);}}
	public GDS_ClientDefine.GDS_ExpeditionSupply selectedSupply{get{return _selectedSupply;}}//선택한 각 효과의 정보

	/// <summary>
	/// An ID missing from the weather sheet leaves the weather null, and the getter then reads 0.
	/// </summary>
	public int curWeatherID{ get{return _expeditionWeather != null ? _expeditionWeather.ID : 0;}set{_expeditionWeather = GetWeather(value);}}//원정 날씨
	public GDS_ClientDefine.GDS_ExpeditionWeather curWeather{get{return _expeditionWeather;}}

	////******************원정 정보
	public void Init(DefPlayerExpedition _res)
    {
        // The order matters. The team and level caps are built first, then the supply table is
        // cleared and seeded with the three basic types by type value. Only after that do the
        // saved supply IDs from the server replace those entries, one type at a time.
        InitMyTeam();
        Init_SupplyMaxLevel();
        _supplyDic.Clear();
        AddSupply((int)GDE_SupplyType.FirstAid);
        AddSupply((int)GDE_SupplyType.StunGrenade);
        AddSupply((int)GDE_SupplyType.Flare);

		if(null != _res)
		{
			lastResetTime = _res.reset;
			curExpeditionState = (BattleState_Expedition)_res.playState;
			curWeatherID =_res.weatherId;
			SetMap(_res.mapId);

			//선택한 효과
			if(null != _res.supplyIds)
			{
				// Each saved ID overwrites the seeded entry of its own type, so the held row
				// carries the saved level.
				for(int i = 0, iCount = _res.supplyIds.Count; i < iCount; ++i)
					AddSupply(_res.supplyIds[i]);
			}
		}
	}
    
	public void ResetMyTeam()
	{
		// Resizes the team to 15 slots; InitMyTeam calls this before copying, so actors from an
		// earlier team do not linger.
		myTeamData.Resize(15, true);
	}

	
	public GDS_ClientDefine.GDS_ExpeditionSupply GetSupply(GDE_SupplyType _type)
	{
		GDS_ClientDefine.GDS_ExpeditionSupply out_supply;
		// A type never added leaves out_supply null, so callers get null instead of an exception.
		_supplyDic.TryGetValue(_type, out out_supply);
		return out_supply;
	}

	public override BattleActorDataGroup GetPlayerActorGroup( int _team_index)
	{
		return myTeamData;
	}

	public override BattleActorDataGroup GetEnemyActorGroup(int _team_index)
	{
		// A team index out of range yields null rather than throwing.
		if(_team_index >= 0 && _team_index < enemyTeamDataList.Count)
			return enemyTeamDataList[_team_index];
		
		return null;
	}

	//전투 시작 조건 체크 
	protected override bool IsAble_StartBattleCondition()
	{
		if(IsAble_NoOverflowInventory() == false)//인벤토리 개수 체크
			return false;
		if(CheckPlayState() == false)//플레이 가능한 상태인지 체크
			return false;
		// The team is reloaded from the saved expedition team only before the first start, so a
		// run already in progress keeps its current team data.
		if(IsBeginExpeditionState() == true)//시작 전이면 저장한 원정 팀으로
			InitMyTeam();
		if(CheckExpeditionTeamMember() == false)//원정 팀 캐릭터 수
			return false;
		// Passes on its own once the run has begun; see CheckExpeditionSupply.
		if(CheckExpeditionSupply() == false)//Supply를 전부 선택했는지 체크
			return false;

		return true;
	}

	//특정 전투에서 원정 날씨의 효과가 있기 때문에
	public override void GetWeatherAbility(Action<AbilityFromType,GDE_AbilityType,float> funcIncAbil)
	{
		if( funcIncAbil != null )
		{
			if(_expeditionWeather != null)
			{
				var ability = _expeditionWeather.AbilityType1;
				// Only types strictly between None and End are passed on, so a weather row can add
				// zero, one or two abilities.
				if(ability > GDE_AbilityType.None && ability < GDE_AbilityType.End )
					funcIncAbil(AbilityFromType.ExpeditionWeather, _expeditionWeather.AbilityType1, _expeditionWeather.Ability1);

				ability = _expeditionWeather.AbilityType2;
				if(ability > GDE_AbilityType.None && ability < GDE_AbilityType.End )
					funcIncAbil(AbilityFromType.ExpeditionWeather, _expeditionWeather.AbilityType2, _expeditionWeather.Ability2);
			}
		}

	}

	protected override void RequestStartBattle()
	{
		// Dispatches by state. None sends a game start, and a run in progress asks for the next
		// battle. Clear or Giveup only logs in debug builds and sends nothing.
		if(IsBeginExpeditionState() == true)
		{
			TryPlayExpeditionGameStart();
		}
		else if(IsPlayingExpeditionState() == true)
		{
			TryPlayExpeditionContinue();//이어하기
		}
		else if(Debug.isDebugBuild)
			Debug.LogError("invalid ExpeditionState");
		
	}
	void OnMsgBoxEvent_GiveUp(bool _is_ok)
	{
		if(_is_ok)
			TryPlayExpeditionGiveup();
	}

	protected override void RequestContinueBattle()
	{
		TryPlayExpeditionStageContinue();
	}
    
	//원정,길드 레이드,길드  쟁탈전,PVP, 3:1 , DailyDungeon
	public override void GetContinuePrice(out GDE_PriceType _price_type, out int _price)
	{
		_price_type = GDE_PriceType.Gem;
		// The gem cost grows linearly with the continues already bought this run: with a base of
		// 50, an increment of 10 and two continues, the price is 50 + 10 × 2 = 70.
		_price = GameDB.ShopConst.ExpeditionContinueCost + (GameDB.ShopConst.ExpeditionContinueCostInc * lastContinueCount);
	}

	//Network=================================================
	public void Recv_PlayExpeditionGiveup(S2C_PlayExpeditionGiveup _res)
	{
		curExpeditionState = BattleState_Expedition.Giveup;
		// After the state becomes Giveup, IsValidEnterExpedition refuses entry.
		DoFinishBattle(BattleFinishType.Cancel);
	}
    
	void OnMessageBoxEvent_StartExpedition(bool _is_ok)
	{
		if(_is_ok)
			Request_PlayExpeditionGameStart();
	}

	public void Recv_PlayExpeditionGameStart(S2C_PlayExpeditionGameStart _res)
	{
		// Clears any saved partial continue, so IsGenerateCurFieldEnemy returns true and enemies
		// are generated on the first field.
		isSavedContinueFlag = false;
        
		curExpeditionState = BattleState_Expedition.GameStart;
        
		// Setting the supply also fires eventSelectedSupply.
		selectedSupplyID = _res.supplyId;
		curWeatherID = _res.weatherId;
		SetMap( _res.mapId );
		InitEnemyTeam( _res.enemys, null);
		// A new run always starts on field 1, which is stage index 0.
		startBattleFieldID = 1;
        
		//초기화 순서 변경 하지 말것
		lastSupplyCooltime = 0;
		lastContinueCount = 0;
		lastPlayerEnergy = 0;
		lastEnemyEnergy = 0;
        
		// The state is GameStart here, so this always evaluates to false.
		isWaitingNextBattle = IsWaitingNextBattleState();
        
		DoStartBattle();
	}


	/// <summary>
	/// 다음 전투: 그 첫 전장부터 이번 전투의 적 팀들과 싸운다.
	/// </summary>
	public void Recv_PlayExpeditionContinue(S2C_PlayExpeditionContinue _res)
	{
		InitEnemyTeam(_res.enemys, null);
		startBattleFieldID = _res.fieldId;
		// StageStart is not a waiting state, so isWaitingNextBattle becomes false here as well.
		curExpeditionState = BattleState_Expedition.StageStart;
		isWaitingNextBattle = IsWaitingNextBattleState();
		DoRecvStartBattle();
	}

	public void Recv_PlayExpeditionStageContinue(S2C_PlayExpeditionStageContinue _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		curExpeditionState = BattleState_Expedition.StageStart;
		isWaitingNextBattle = IsWaitingNextBattleState();
		// Counting this continue makes the next one cost one more increment in GetContinuePrice.
		lastContinueCount++;
        
		DoContinueBattle();
	}

	public void Recv_ExpeditionInfo(S2C_ExpeditionInfo _res)
	{
		SetMap( _res.mapId );
		curWeatherID = _res.weatherId;

		//이벤트
		if( eventUpdateExpeditionInfo != null )
			eventUpdateExpeditionInfo();

	}

	//진영 강화 ========================================
	int _tempUpgrade_supplyID = 0;
	public void ShowMsgBox_SupplyUpgrade(int _supply_id)
	{
		// The message box callback receives only a bool, so the supply ID waits in this field
		// until the player answers.
		_tempUpgrade_supplyID = _supply_id;
		Helper_MsgBox.ShowAsk((int)ActionCode.Supply.Upgrade, OnMessageBoxEvent_SupplyUpgrade, true);
	}

	void OnMessageBoxEvent_SupplyUpgrade(bool _ok)
	{
		if(_ok)
		{
			// Validity is checked when the player answers, not when the box opened, so an upgrade
			// that finished or was sent in between is refused.
			if(IsValidUpgradeSupply(_tempUpgrade_supplyID) == false)
				return;
			
			RequestExpeditionSupplyUpgrade(_tempUpgrade_supplyID);
		}
	}
	//////////////////////////////////////////
	public void Recv_ExpeditionSupplyUpgrade(S2C_ExpeditionSupplyUpgrade _res)
	{
		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);
		// The new row replaces the old row of the same type in _supplyDic.
		AddSupply( _res.newSupplyId );
		
		//이벤트
		if( eventSupplyUpgrade != null )
			eventSupplyUpgrade(_res.supplyId, _res.newSupplyId);
		
		//이벤트 다음에 처리 되어야한다.
		if( selectedSupplyID == _res.supplyId )
			selectedSupplyID = _res.newSupplyId;
		
		isSendSupplyUpgrade = false;
	}
    

	//==============================================================================

	public bool IsSupply_MaxLevel(GDE_SupplyType eType, int level)
	{
		// The type must be present in _max_level, which Init fills from the sheet; an absent type
		// makes the dictionary indexer throw KeyNotFoundException.
		return level >= _max_level[eType] ? true : false;
	}
	
	public bool IsBeginExpeditionState()
	{
		return curExpeditionState == BattleState_Expedition.None;
	}

	public bool IsPlayingExpeditionState()
	{
		// GameStart through StageFinishLose count as in progress; None, Clear, Giveup and Max do
		// not.
		switch(curExpeditionState)
		{
		case BattleState_Expedition.GameStart:
		case BattleState_Expedition.StageStart:
		case BattleState_Expedition.StageFinish:
		case BattleState_Expedition.StageFinishLose:
			return true;
		}
        
		return false;
	}

	public bool IsWaitingNextBattleState()
	{
		switch(curExpeditionState)
		{
		// After a stage ends, won or lost, the player waits for the next battle.
		case BattleState_Expedition.StageFinish:
		case BattleState_Expedition.StageFinishLose:
			return true;
		}
        
		return false;
	}

	//이어하기로 들어온 경우 현재 필드에 몬스터가 이미 있다.
	public bool IsGenerateCurFieldEnemy()
	{
		//이어하기 && 현재 전장 승리까지 들어온 전장은 fasle를 반환하고, 그외 전장은 true를 반환한다.
		if( isSavedContinueFlag == true && curExpeditionState == BattleState_Expedition.StageFinish )
			return false;

		return true;
	}
	
	public bool IsValidEnterExpedition()
	{
		switch(curExpeditionState)
		{
		case BattleState_Expedition.Clear:
		case BattleState_Expedition.Giveup:
			return false;
		}
        
		return true;
	}
    
	public override bool  IsBattleTeam(ulong _serial_id)
	{
		if(null != myTeamData && null != myTeamData.actorList && 0 < myTeamData.actorList.Count)
        {
			// The non-zero guard keeps a serial of 0 from matching empty slots, and a non-zero
			// actorSerial on the result marks a match.
			BattleActorData found = myTeamData.actorList.Find(data =>  _serial_id != 0 && data.actorSerial == _serial_id);
			if(0 != found.actorSerial)
				return true;
		}

		return false;
	}


	//==================================================================
	public bool OnNextSummonActor(int _src_slot_index)
	{
		return SwapNextSummonActor(_src_slot_index, true);
	}

	public BattleActorData GetNextSummonActor()
	{
		// Reserves start at index TEAM_VALID_ACTOR_MAX_COUNT. The first living reserve is the next
		// to come in, and an empty BattleActorData comes back when none is alive.
		BattleActorDataGroup data = GetPlayerActorGroup(0);
		if (data != null)
		{
			int start = (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT;
			List<BattleActorData> list = data.actorList;
			for (int i = start, iCount = list.Count; i < iCount; ++i)
			{
				if (list[i].IsAliveActor())
					return list[i];
			}
		}
		return new BattleActorData();
	}

	public void AlignTeam()
	{
		BattleActorDataGroup data = GetPlayerActorGroup(0);
		if (data != null)
		{
			List<BattleActorData> list = data.actorList;
			int listCount = list.Count;
			// With no reserves there is nothing to swap in, so only the compaction below runs.
			if( listCount > (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT)
			{
				for (int i = 0, count = (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT; i < count; ++i)
				{
					// Each active slot that is not alive takes the first living reserve, without
					// raising eventSummonNextActor.
					if (list[i].IsAliveActor() == false)
						SwapNextSummonActor(i, false);
				}
			}
		}
		AlignNextSummonActor();
	}

	///--- private ---
	private bool SwapNextSummonActor(int _src_index, bool _send_event)
	{
		// Only an active slot whose actor is not alive can be refilled. It swaps with the first
		// living reserve, so that reserve moves forward and the dead or empty entry drops into the
		// reserve area.
		if(_src_index >= 0 && _src_index < (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT)//Src는 최대 teamCount(5)만큼 이다.
		{
			BattleActorDataGroup data = GetPlayerActorGroup(0);
			if(data != null) 
			{
				int start = (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT;
				List<BattleActorData> list = data.actorList;
				int listCount = list.Count;

				//현재 선택한 src의 캐릭터가 살아있으면 변경할수 없다.
				if(_src_index < listCount) 
				{
					if(list[_src_index].IsAliveActor())
					{
						if(Debug.isDebugBuild)
							Debug.LogWarning("invalid summonActor");

						return false;
					}
				}

				for(int i = start; i < listCount; ++i)
				{
					if(list[i].IsAliveActor())
					{
						data.Swap(_src_index, i);
						
						// After the swap, list[_src_index] holds the newcomer, and that is the
						// actor the event reports.
						if(_send_event && eventSummonNextActor != null)
							eventSummonNextActor(  ActorType.Player,_src_index, list[_src_index], ActorFlag.None);

						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Compacts the reserve area so living reserves come first. A dead reserve swaps with the next
	/// living one after it, and an empty slot takes the next living reserve, or the first dead one
	/// if none is alive. For example, reserves [empty, dead A, alive B] become [B, dead A, empty].
	/// The pass stops at the first empty slot with nothing valid behind it.
	/// </summary>
	public void AlignNextSummonActor()
	{
		BattleActorDataGroup data = GetPlayerActorGroup(0);
		if(data != null) 
		{
			int start = (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT;
			List<BattleActorData> list = data.actorList;
			int listCount = list.Count;

			for(int i = start; i < listCount; ++i)
			{
				if(list[i].IsValidActor())
				{
					if (list[i].IsDeadActor())
					{
						for(int j=i+1; j < listCount; ++j)
						{
							if(list[j].IsAliveActor())
							{
								data.Swap(i, j);
								break;
							}
						}
					}
				}
				else
				{
					// Despite its name, this holds the chosen index, with -1 meaning none; a dead
					// actor is kept only as a fallback while the scan looks further for a living
					// one.
					int IsValidActor = -1;
					for(int j=i+1; j < listCount; ++j)
					{
						if(list[j].IsValidActor())
						{
							if (list[j].IsDeadActor())
							{
								if (IsValidActor == -1)
									IsValidActor = j;
							}
							else
							{
								IsValidActor = j;
								break;
							}

						}
					}

					if (IsValidActor > -1)
					{
						data.Swap(i, IsValidActor);
					}
					else
					{
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Passes before the run begins or while it is in progress; Clear, Giveup and Max fail.
	/// </summary>
	private bool CheckPlayState()
	{
		if(IsBeginExpeditionState() == true)
		{
			return true;
		}
		else if(IsPlayingExpeditionState() == true)
		{
			return true;
		}
		return false;
	}

	void InitEnemyTeam(List<DefPVPPlayer> _list, List<DefHeroState> _hero_state)
	{
        
		// A null list leaves the previous enemy teams in place and only logs in debug builds.
		if(null != _list)
		{
			enemyTeamDataList.Clear();
            
			for (int i = 0, count = _list.Count; i < count; i++)
			{
				BattleActorDataGroup data = new BattleActorDataGroup();
				// Each group gets its list position as its team index; both callers here pass null
				// for the hero state.
				data.InitData(i, _list[i], _hero_state);
				enemyTeamDataList.Add(data);
			}
		}
		else if(Debug.isDebugBuild)
			Debug.LogError("enemyList is null");
	}

	//==================================================================
	/// <summary>
	/// 원정 팀: 15 자리(출전 5 + 교체 10)를 지금 원정 전투 팀으로 채운다.
	/// </summary>
	void InitMyTeam()
	{
		// Slots are cleared first, so any slot the saved team does not fill stays empty.
		ResetMyTeam();
		BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(battleTeamType, 0);
		if (null == team)
			return;

		// Copies up to the shorter of the saved team and the slot count, skipping null entries.
		for (int i = 0; i < team.actorArray.Length && i < myTeamData.slotCount; ++i)
		{
			if (null != team.actorArray[i])
				myTeamData.SetActor(i, team.actorArray[i]);
		}
	}

	/// <summary>
	/// 축복 종류마다 표에 있는 가장 높은 단계.
	/// </summary>
	void Init_SupplyMaxLevel()
	{
		_max_level.Clear();
		GDS_ClientReader.GDS_ExpeditionSupplyMgr reader = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ExpeditionSupplyMgr>();
		if (null == reader)
			return;

		foreach (GDS_ClientDefine.GDS_ExpeditionSupply supply in reader.DataList.Values)
		{
			int level;
			// A type seen for the first time is always stored; later rows replace it only when
			// their level is higher.
			if (false == _max_level.TryGetValue(supply.SupplyType, out level) || level < supply.SupplyLevel)
				_max_level[supply.SupplyType] = supply.SupplyLevel;
		}
	}

	/// <summary>
	/// 축복 추가: ID 가 종류 값(1000 미만)이면 그 종류의 첫 단계를, 아니면 그 줄을 종류별로 둔다.
	/// </summary>
	void AddSupply(int _supply_id)
	{
		// A real row ID is used as is. Otherwise the ID is treated as a type value and the
		// lowest-level row of that type is taken, which is how Init seeds the three basic types.
		GDS_ClientDefine.GDS_ExpeditionSupply supply = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ExpeditionSupply>(_supply_id);
		if (null == supply)
		{
			GDS_ClientReader.GDS_ExpeditionSupplyMgr reader = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ExpeditionSupplyMgr>();
			if (null != reader)
			{
				foreach (GDS_ClientDefine.GDS_ExpeditionSupply row in reader.DataList.Values)
				{
					if ((int)row.SupplyType == _supply_id && (null == supply || row.SupplyLevel < supply.SupplyLevel))
						supply = row;
				}
			}
		}
		// An ID that matches neither a row nor a type changes nothing.
		if (null != supply)
			_supplyDic[supply.SupplyType] = supply;
	}

	GDS_ClientDefine.GDS_ExpeditionWeather GetWeather(int _weather_id)
	{
		return GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ExpeditionWeather>(_weather_id);
	}

	/// <summary>
	/// 원정 팀에 출전 인원(5)이 모두 있어야 한다.
	/// </summary>
	bool CheckExpeditionTeamMember()
	{
		// Counts the first TEAM_VALID_ACTOR_MAX_COUNT slots whose actorID is above 0; the check
		// passes when at least one such slot exists.
		int count = 0;
		for (int i = 0; i < myTeamData.actorList.Count && i < (int)ActorSetting.TEAM_VALID_ACTOR_MAX_COUNT; ++i)
		{
			if (0 < myTeamData.actorList[i].actorID)
				++count;
		}
		return 0 < count;
	}

	/// <summary>
	/// 시작하려면 하늘의 축복 하나를 골라야 한다.
	/// </summary>
	bool CheckExpeditionSupply()
	{
		// Once the run has begun the supply is already fixed, so only a run not yet started needs
		// a held row selected.
		return false == IsBeginExpeditionState() || null != _selectedSupply;
	}

	void TryPlayExpeditionGameStart()
	{
		Request_PlayExpeditionGameStart();
	}

	void Request_PlayExpeditionGameStart()
	{
		// The base start flag is set before the request goes out.
		isSendStartBattle = true;
		C2S_PlayExpeditionGameStart req = new C2S_PlayExpeditionGameStart();
		// Sends the held row's ID, or 0 when nothing is selected.
		req.supplyId = selectedSupplyID;
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// 진행 중인 원정은 서버에 다음 전투(첫 전장과 그 전장들의 적 팀)를 묻는다.
	/// </summary>
	void TryPlayExpeditionContinue()
	{
		NetworkMgr.GetInstance().Request(new C2S_PlayExpeditionContinue());
	}

	public void TryPlayExpeditionGiveup()
	{
		NetworkMgr.GetInstance().Request(new C2S_PlayExpeditionGiveup());
	}

	void TryPlayExpeditionStageContinue()
	{
		NetworkMgr.GetInstance().Request(new C2S_PlayExpeditionStageContinue());
	}

	/// <summary>
	/// 강화할 수 있는 축복: 가진 축복이고 최고 단계가 아니며, 강화 요청 중이 아니어야 한다.
	/// </summary>
	bool IsValidUpgradeSupply(int _supply_id)
	{
		if (isSendSupplyUpgrade)
			return false;

		GDS_ClientDefine.GDS_ExpeditionSupply supply = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ExpeditionSupply>(_supply_id);
		// This is a reference comparison: the ID must be the exact row currently held for its
		// type, so an older level that has already been replaced fails.
		if (null == supply || GetSupply(supply.SupplyType) != supply)
			return false;

		int maxLevel;
		// A type with no known maximum is allowed; otherwise the held level must be below the
		// highest level in the sheet.
		return false == _max_level.TryGetValue(supply.SupplyType, out maxLevel) || supply.SupplyLevel < maxLevel;
	}

	void RequestExpeditionSupplyUpgrade(int _supply_id)
	{
		// Set before sending, so a second confirm cannot send a duplicate while this request is
		// pending.
		isSendSupplyUpgrade = true;
		C2S_ExpeditionSupplyUpgrade req = new C2S_ExpeditionSupplyUpgrade();
		req.supplyId = _supply_id;
		NetworkMgr.GetInstance().Request(req);
	}
}
