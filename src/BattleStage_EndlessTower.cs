using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleStage_EndlessTower : BattleStage
{
	private const float BOSS_FIELD_FADE_TIME = 1.0f;

	public static event System.Action eventBeginFirstFieldSequence = null;
	public static event System.Action eventEndFirstFieldSequence = null;

	private string			_bossModelName	= null;
	private string			_bossBundle		= null;
	private SequenceView	_bossSequence	= null;

	// 배틀 컨디션 결과를 기다리는 중
	private bool BattleContidionWait = false;
	//////////////////////////////////////////////////////////////////////////

	public override int maxBattleFieldCount
	{
		get
		{
			// Last index of battleFieldList, not its length: 5 entries give 4. A null list gives
			// 0.
			if( battleFieldList != null ) return (battleFieldList.Count - 1);
			return 0;
		}
	}

	

	protected override string GetSceneName_BattleUI() 
	{
		return "battleUI_EndlessTower";
	}

	public override int GetFieldBattleTime()
	{
		return (int)GameDB.BattleLimitTime;
	}

	protected override void UpdateBattleStage()
	{
		if( IsPlaying == true )
		{
			UpdateBattleCenterCamera();
		}
	}

	protected override IEnumerator OnProcess_Win()
	{
		//---------------------------------------------------------------------------
		// 패자의 Projectile 파괴 및 마지막 유닛 피격 모션 타임 대기.
		Player player = GetLosePlayer();
		if( player != null )
		{
			player.DieAllProjectile();
		}
		// The fixed 4 seconds lets the loser's last hit motion play out before the camera moves.
		yield return new WaitForSeconds(4f);
		//---------------------------------------------------------------------------

		// 시점 이동.
		yield return StartCoroutine( MoveMainCameraViewPointAsWin() );

		// 최종 승리 UI.
		WindowManager.SetWindowActive( WindowType.bisWin, true );

		yield return null;
	}

    public override void TryBattle_EventLose()
    {
        StopBattle();
        BattleCondition_Fail();

        StartCoroutine(TryBattle_EventLoseProgress());
    }

    IEnumerator TryBattle_EventLoseProgress()
    {
        // 무한의 탑(임시) 전용
        BattleCondition_Fail_WaitingEnd();
        // The fail condition gets 3 seconds before the lose process starts.
        yield return new WaitForSeconds(3f);
        TryBattle_Lose();
    }

	protected override IEnumerator OnProcess_Lose()
	{
		//---------------------------------------------------------------------------
		Player player = GetLosePlayer();
		if( player != null )
		{
			player.DieAllProjectile();
		}
		//---------------------------------------------------------------------------

		// 시점 이동.
		yield return StartCoroutine( MoveMainCameraViewPointAsLose() );

		// 실패 UI.
		WindowManager.SetWindowActive( WindowType.bisLose, true );

		yield return null;
	}

	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_Continue()
	{
		yield return null;
	}


	protected override IEnumerator OnCache()
	{
		// UI.
		WidgetRoot widgetRoot = WindowManager.GetWidgetRoot( WindowType.BattleSelf );
		if( widgetRoot != null )
		{
			// 유닛 데이터.
			int unitItemIndex = 0;
			// unitItemIndex only advances for groups with mainData, so UI slots stay contiguous.
			// readyData_Basic becomes the group whose key matches playerActorUniqueID.
			foreach( KeyValuePair<int, BattleActorDataGroup> kvp in playerActorDataDic )
			{
				BattleActorDataGroup dataGroup = kvp.Value;
				if( dataGroup.mainData != null )
				{
					// 7성일 경우 7성 sprite 로 교체.
					string createNumberSpriteName = null;
					string ratingSpriteName		  = null;
					string portraitTextureName	  = null;
					int currentRatingStep = dataGroup.mainData.GetCurrentRatingStepIndex();
					// Sprite names stay null when charTableID is 0 or less, or when no class info
					// is found. The grade 7 names replace the normal ones only when they are
					// non-empty.
					if( 0 < dataGroup.mainData.charTableID )
					{
						ClassTable instance = TableManager.GetInstance().classTable;
						if( instance != null )
						{
							ClassInfo info = instance.GetClassInfo(dataGroup.mainData.charTableID);
							if(info != null) 
							{ 
								createNumberSpriteName = info.CreateNumberUIName; 
								ratingSpriteName = info.RatingUIName;
								portraitTextureName = info.CreateNumberEventSprite;
                                if (GameInfo.isUnitGrade7)
                                {
                                    if (!string.IsNullOrEmpty(info.CreateNumberGrade7UIName))
                                    {
                                        createNumberSpriteName = info.CreateNumberGrade7UIName;
                                    }

                                    if (!string.IsNullOrEmpty(info.RatingGrade7UIName))
                                    {
                                        ratingSpriteName = info.RatingGrade7UIName;
                                    }
                                }
							}
						}
					}

					// For example, a cardGrade of 5 gives "Grade5Back_news".
					string backgroundSpriteName = "Grade"+dataGroup.cardGrade+"Back_news";
                    dataGroup.uiData.Init(createNumberSpriteName, ratingSpriteName, portraitTextureName, unitItemIndex, dataGroup.level, currentRatingStep, dataGroup.skillLevel, dataGroup.hp, backgroundSpriteName
                        , dataGroup.cardGrade, dataGroup.mainData.unitFriendship
                    );

					if( kvp.Key == playerActorUniqueID ) readyData_Basic = dataGroup;
					++unitItemIndex;
				}
			}
		}
		// Wait until the script thread is idle. Each pass yields twice before checking again.
		while( true ) { if( scriptProject.s_fpIsBusyThread() == false ) break; yield return null; yield return FP._zero; }
		
		PlayerNGUIController.instance.CleanupForBattle();

		// 전체 캐릭터 로딩
		Material[] multiTextures = null;
		// Load order is players, then event units, then enemies. Unused assets are unloaded only
		// after all three are loaded.
		yield return StartCoroutine( LoadActor_Player( true, multiTextures ) );

        // e_unit
        if (null != this._eventUnits) {
            foreach (Actor actor in _eventUnits.Values) {
                yield return StartCoroutine(LoadActor(actor, multiTextures));
            }
        }
        
        yield return StartCoroutine( LoadActor_Enemy( true, multiTextures ) );

		ResourceLoad.UnloadUnusedAssets();

		while( true ) { if( scriptProject.s_fpIsBusyThread() == false ) break; yield return null; yield return FP._zero; }


		// Flag ready first, then wait for the script thread to finish processing that flag.
		scriptProject.s_fpSetBattleReady(true);		// 일단 배틀 준비 완료로 처리.
		while( scriptProject.s_fpIsBusyThread() == true ) { if( scriptProject.s_fpIsBusyThread() == false ) break; yield return null; yield return FP._zero; }			// 준비 완료가 될때까지 대기.

		// The game start is reported only when IsServerChecked is set. The listed event types
		// report as the Event mode, and every other type reports under the custom endless tower
		// mode name.
		if (GameInfo.IsServerChecked) {
			bool _result = false;
			string _gameMode = Server.GameMode.Content;
			switch (BattleScriptProject.GetInstance().eventType) {
				case EventType.Event6:
				case EventType.Event7:
				case EventType.Event11:
                case EventType.Event15:
                case EventType.Event31:
					_gameMode = Server.GameMode.Event;
					break;
				default:
					_gameMode = Server.GameMode.CustomManager.GetCustomGameModeName(eModeTypeCustom.EndlessTower_Game);
					break;
			}
			Server.GameStart _net = new Server.GameStart(_gameMode, (p)=> { _result = p; });
			// Only a true result from the callback ends this wait, so a false result keeps the
			// coroutine waiting.
			while (_result == false) {yield return null;}
		}
	}

	// -------------------------------------------------------------------------------------------

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
        // Listeners hear the begin event before the sequence window is set up. The end event is
        // raised from Show's completion callback.
        if (eventBeginFirstFieldSequence != null) {
            eventBeginFirstFieldSequence();
        }

        ISequenceWindow temp = WindowManager.GetWindow(WindowType.SequenceWnd);
        SequenceView sequenceView = null;
        if (temp != null) {
            sequenceView = temp as SequenceView;

            sequenceView.SetSequenceType(ESeqGroup.BeforeBattle, ESequence.StartSequence);
            sequenceView.gameObject.SetActive(true);

            // battleUI진입 후 3프레임 뒤에 배틀스타트가 호출되면
            // 페이드인이 지연되어 불필요한 대기시간이 생기게 된다.
            // 그래서 Show전에 선동작시킨다.
            sequenceView.PreLoadSequence();
        }

        // Loop while the script thread is not busy, so BattleStart is only sent after it reports
        // busy.
        while (!scriptProject.s_fpIsBusyThread()) { yield return null; }

        // 모든 프로젝트가 대기상태 일때 BattleStart를 호출 해 준다.
        // 배틀 Start 시그널을 줌(전체 캐릭터 에니메이션 재생)
        scriptProject.s_fpSetBattleStart();

        if (sequenceView != null) {
            sequenceView.Show(delegate {
                if (eventEndFirstFieldSequence != null) {
                    eventEndFirstFieldSequence();
                }
            });
        }

		while (true) { if (!scriptProject.s_fpIsBusyThread()) break; yield return null; yield return FP._zero; }

		yield return null;
	}

	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_GenerateCurFieldActor()
	{
		// Generation waits for the script thread to be idle.
		while(true) { if( scriptProject.s_fpIsBusyThread() == false ) break; yield return null; }
		
		// 필드 스큐 적용
		PK.F32 skewPosY = ( GameDB.GetSystemValueFloat( "Camera_Battle_skew" ) ).ToForce();
		float focalLength = GameDB.GetSystemValueFloat( "Camera_Battle_Length" );

		// In multi mode, both field managers get the same skew as the main one.
		fieldManager.sf32SkewPosY = skewPosY;
		if(IsMultiMode == true)
		{
			arrFieldManager[0].sf32SkewPosY = skewPosY;
			arrFieldManager[1].sf32SkewPosY = skewPosY;
		}
		
		// 플레이어 몬스터.
		foreach(PK.Bat ptrUnit in playerActorDic)
		{
			// Entries that are not Actor_Unit are skipped and get no visual or position.
			Actor_Unit temp = ptrUnit as Actor_Unit;
			if(temp == null) continue;   //껍데기인 Onpc 스피릿 MercenaryLeafOnpc

			if(null != temp.mPtrGameObject)
			{
				temp.createdByBattleStage = true;
                var visual = new Visual_Actor(this, temp);
				visual.RecordOriginalParent();
				// The handler keeps this visual in its closure. Each run of this method subscribes
				// another handler.
				temp.eventRenewParentNode += delegate(Transform newParent)
				{
					// 몬스터는 순서를 변경 시키지 않음.
					visual.SetParent(newParent);
				};
				PK.F32 skewPosRY = (GameDB.GetCharacterInfoData(temp.tableID).Position_x).ToForce();
				PK.F32 skewPosRX = (GameDB.GetCharacterInfoData(temp.tableID).Position_z).ToForce();
				PK.F32 skewPosRFJY = (GameDB.GetCharacterInfoData(temp.tableID).FJumpHeight).ToForce();
				PK.F32 skewPosRBJY = (GameDB.GetCharacterInfoData(temp.tableID).BJumpHeight).ToForce();

				// 유닛의 기준 크기 관련 처리
				float fUnitBonusScale = (float)((float)GameDB.GetCharacterInfoData(temp.tableID).bonusSize / PkStr.MaxScreenRatio);

				Define.Sortie sortieType = Define.Sortie.NONE;
				if(IsMultiMode == true)
				{
					temp.unitScale = temp.unitScale * fUnitBonusScale * 2f;

					// Only the listed duel fields split units into Player and Enemy by faction.
					// Every other field keeps NONE.
					switch (fieldManager.fieldCode)
                    {
                        case PK.Define.sDuel_Field_1000:
                        case PK.Define.sDuel_Field_1100:
                        case PK.Define.sDuel_Field_1200:
                        case PK.Define.sDuel_Field_1300:
                        case PK.Define.sDuel_Field_1400:
                        case PK.Define.sDuel_Field_1500:
                        case PK.Define.sDuel_Field_1600:
                        case PK.Define.sDuel_Field_1700:
                        case PK.Define.sDuel_Field_1800:
                        case PK.Define.sDuel_Field_5000:
                        case PK.Define.sDuel_Field_5100:
                        case PK.Define.sDuel_Field_5200:
                        case PK.Define.sDuel_Field_5300:
                        case PK.Define.sDuel_Field_5400:
                        case PK.Define.sDuel_Field_5500:
                        case PK.Define.sDuel_Field_5600:
                        case PK.Define.sDuel_Field_5700:
                        case PK.Define.sDuel_Field_5800:
                            {
                                if (temp.faction == PK.Define.sDuel_FactionName_Player)
                                {
                                    sortieType = Define.Sortie.Player;
                                }
                                else
                                {
                                    sortieType = Define.Sortie.Enemy;
                                }
                            }
                            break;

                        default:
                            break;
                    }
					
					
				}
				else 
				{
					temp.unitScale = temp.unitScale * fUnitBonusScale;
				}


                visual.CalculateFieldPosition_OnGround(
					sortieType
					, skewPosRY, skewPosRX,  temp.actorType
                    , skewPosRFJY, skewPosRBJY
				);
				
				temp.initActorType = true;
			}
		}
		// Nodes are sorted after the player units and again after the enemies.
		SortMapNodes();

		// e_unit
		foreach (Actor_Unit_Event eventUnitActor in _eventUnits.Values) {
		    if (null != eventUnitActor.mPtrGameObject) {
			    eventUnitActor.createdByBattleStage = true;
                
                var visual = new Visual_Actor(this, eventUnitActor);
                visual.RecordOriginalParent();
                eventUnitActor.eventRenewParentNode += delegate(Transform newParent)
				{
					// 몬스터는 순서를 변경 시키지 않음.
                    visual.SetParent(newParent);
				};

                PK.F32 skewPosRY = (GameDB.GetCharacterInfoData(eventUnitActor.tableID).Position_x).ToForce();
                PK.F32 skewPosRX = (GameDB.GetCharacterInfoData(eventUnitActor.tableID).Position_z).ToForce();
                PK.F32 skewPosRFJY = (GameDB.GetCharacterInfoData(eventUnitActor.tableID).FJumpHeight).ToForce();
                PK.F32 skewPosRBJY = (GameDB.GetCharacterInfoData(eventUnitActor.tableID).BJumpHeight).ToForce();

                // 유닛의 기준 크기 관련 처리
                float fUnitBonusScale = (float)((float)GameDB.GetCharacterInfoData(eventUnitActor.tableID).bonusSize / PkStr.MaxScreenRatio);

                Define.Sortie sortieType = Define.Sortie.NONE;
                if (IsMultiMode == true) {
				    eventUnitActor.unitScale = eventUnitActor.unitScale * fUnitBonusScale * 2f;


                    switch (fieldManager.fieldCode) {
                        case PK.Define.sDuel_Field_1000:
                        case PK.Define.sDuel_Field_1100:
                        case PK.Define.sDuel_Field_1200:
                        case PK.Define.sDuel_Field_1300:
                        case PK.Define.sDuel_Field_1400:
                        case PK.Define.sDuel_Field_1500:
                        case PK.Define.sDuel_Field_1600:
                        case PK.Define.sDuel_Field_1700:
                        case PK.Define.sDuel_Field_1800:
                        case PK.Define.sDuel_Field_5000:
                        case PK.Define.sDuel_Field_5100:
                        case PK.Define.sDuel_Field_5200:
                        case PK.Define.sDuel_Field_5300:
                        case PK.Define.sDuel_Field_5400:
                        case PK.Define.sDuel_Field_5500:
                        case PK.Define.sDuel_Field_5600:
                        case PK.Define.sDuel_Field_5700:
                        case PK.Define.sDuel_Field_5800:
                            {
                                if (eventUnitActor.faction == PK.Define.sDuel_FactionName_Player) {
                                    sortieType = Define.Sortie.Player;
                                } else {
                                    sortieType = Define.Sortie.Enemy;
                                }
                            }
                            break;

                        default:
                            break;
                    }
			    } else {
				    eventUnitActor.unitScale = eventUnitActor.unitScale * fUnitBonusScale;
			    }


                visual.CalculateFieldPosition_OnGround(
					sortieType
					, skewPosRY, skewPosRX,  eventUnitActor.actorType
                    , skewPosRFJY, skewPosRBJY
				);
                eventUnitActor.initActorType = true;
		    }
        }

		// 적 몬스터.
		foreach(PK.Bat ptrUnit in enemyActorDic)
		{
			Actor_Unit temp = ptrUnit as Actor_Unit;
			if(temp == null) continue;  //껍데기인 Onpc 스피릿 *주의 Mortal?

			// Enemy table data is read before the game object check, so it is fetched even for
			// enemies without an object.
			PK.F32 skewPosRY = (GameDB.GetCharacterInfoData(temp.tableID).Position_x).ToForce();
			PK.F32 skewPosRX = (GameDB.GetCharacterInfoData(temp.tableID).Position_z).ToForce();
			PK.F32 skewPosRFJY = (GameDB.GetCharacterInfoData(temp.tableID).FJumpHeight).ToForce();
			PK.F32 skewPosRBJY = (GameDB.GetCharacterInfoData(temp.tableID).BJumpHeight).ToForce();

			// 유닛의 기준 크기 관련 처리
			float fUnitBonusScale = (float)((float)GameDB.GetCharacterInfoData(temp.tableID).bonusSize / PkStr.MaxScreenRatio);

            if(null != temp.mPtrGameObject)
			{
                temp.createdByBattleStage = true;
                var visual = new Visual_Actor(this, temp);
                visual.RecordOriginalParent();
                temp.eventRenewParentNode += delegate(Transform newParent)
				{
					// 몬스터는 순서를 변경 시키지 않음.
					visual.SetParent(newParent);
				};

				Define.Sortie sortieType = Define.Sortie.NONE;
				if(IsMultiMode == true)
				{
					temp.unitScale = temp.unitScale * fUnitBonusScale * 2f;

					switch (fieldManager.fieldCode)
                    {
                        case PK.Define.sDuel_Field_1000:
                        case PK.Define.sDuel_Field_1100:
                        case PK.Define.sDuel_Field_1200:
                        case PK.Define.sDuel_Field_1300:
                        case PK.Define.sDuel_Field_1400:
                        case PK.Define.sDuel_Field_1500:
                        case PK.Define.sDuel_Field_1600:
                        case PK.Define.sDuel_Field_1700:
                        case PK.Define.sDuel_Field_1800:
                        case PK.Define.sDuel_Field_5000:
                        case PK.Define.sDuel_Field_5100:
                        case PK.Define.sDuel_Field_5200:
                        case PK.Define.sDuel_Field_5300:
                        case PK.Define.sDuel_Field_5400:
                        case PK.Define.sDuel_Field_5500:
                        case PK.Define.sDuel_Field_5600:
                        case PK.Define.sDuel_Field_5700:
                        case PK.Define.sDuel_Field_5800:
                            {
                                if (temp.faction == PK.Define.sDuel_FactionName_Player)
                                {
                                    sortieType = Define.Sortie.Player;
                                }
                                else
                                {
                                    sortieType = Define.Sortie.Enemy;
                                }
                            }
                            break;

                        default:
                            break;
                    }
					
				}
				else 
				{
					temp.unitScale = temp.unitScale * fUnitBonusScale;
				}

				// 필드 스큐 적용
                visual.CalculateFieldPosition_OnGround(
					sortieType
					, skewPosRY, skewPosRX,  temp.actorType
                    , skewPosRFJY, skewPosRBJY
					);
				
				temp.initActorType = true;
			}
		}
		SortMapNodes();
	}
	// -------------------------------------------------------------------------------------------

	public bool IsBossField()
	{
		// True only when a boss ID is set, the current field is the one at maxBattleFieldCount -
		// 1, and the boss can still be found among the enemies. With 5 list entries, max is 4, so
		// this is field index 3.
		if( 0 < bossActorID && curBattleFieldIndex == (maxBattleFieldCount - 1) )
		{
			return ( GetActorFromActorID( ActorType.Enemy, bossActorID ) != null ) ? true : false;
		}
		return false;
	}

	/// <summary>
	/// Only boss actors are forwarded, to the boss death event.
	/// </summary>
	void OnDieActor(Actor _actor)
	{
		if(null != _actor)
		{
			if(_actor.isBossActor)
			{
				OnEvent_EventBossDie(_actor);
			}
		}
	}

	// -----------------------------------------------------------------------------------
    void OnBattleConditionEnd(ConditionType eType) {
        // Only a fail condition clears the wait flag, and other condition types leave it set.
        if (eType == ConditionType.fail) {
            BattleContidionWait = false;
        }
    }

    /// <summary>
    /// Finishes once BattleContidionWait is false, checking once per frame.
    /// </summary>
    IEnumerator BattleCondition_Fail_WaitingEnd()
    {
        while(BattleContidionWait) {
            yield return null;
        }
    }
    // -----------------------------------------------------------------------------------

}
