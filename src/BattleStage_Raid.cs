using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 battleUI_Raid
 */
public sealed class BattleStage_Raid : BattleStage
{
    private string _bossModelName;
    private string _bossBundle;
    private SequenceView _bossSequence;

    public BattleStage_Raid()
    {
    }

    protected override string GetSceneName_BattleUI()
    {
        return "battleUI_Raid";
    }

    public override int GetFieldBattleTime()
    {
        return ( int )GameDB.BattleLimitTimeRaid;
    }

    protected override void UpdateBattleStage()
    {
    }

    protected override IEnumerator OnProcess_Win()
    {
        SetShakeTimeScale( 0.7f, 0.3f );
        DimBattleActors( 0.3f );
        yield return new WaitForSeconds( 0.5f ); // 캐릭터 승리포즈 대기

        SetShakeTimeScale( 0.7f, 0.3f );

        while ( _shakeTimeScale > 0f )
        {
            yield return new WaitForSeconds( 0.5f ); // 흔들기 종료 대기
        }
    }

    public override void TryBattle_Lose()
    {
        StopBattle();
        OnPreBattleLose( BattleFinishType.Lose, WindowType.lose );
    }

    public override void TryBattle_EventLose()
    {
        StopBattle();
        OnPreBattleLose( BattleFinishType.Lose, WindowType.lose );
    }

    protected override IEnumerator OnProcess_Lose()
    {
        yield return new WaitForSeconds( 0.5f ); // 캐릭터 대기 포즈 시간
    }

    public override void TryBattle_TimeOver()
    {
        StopBattle();
        OnPreBattleLose( BattleFinishType.TimeOver, WindowType.lose );
    }

    protected override IEnumerator OnProcess_TimeOver()
    {
        yield return new WaitForSeconds( 0.5f );
    }

    protected override IEnumerator OnProcess_Continue()
    {
        yield return new WaitForSeconds( 0.5f );

        while ( _shakeTimeScale > 0f )
        {
            yield return new WaitForSeconds( 0.5f ); // 흔들기 종료 대기
        }
    }

    //------------------------------------------------------------------

    protected override IEnumerator OnCache()
    {
        BossStageOptionInfo info = StaticData.BossStageOption;

        if ( info != null )
        {
            // 배경 로딩
            yield return StartCoroutine( ModelManager.instance.RequestLoadModelAsync( info.BackgroundUnitID, 0, ( controller ) => { _background = controller.transform; } ) );

            // 1) 모델명 획득
            var template = ModelManager.instance.GetModelTemplateData( ( ModelType )( info.BossUnitID * 100 ) );

            if (template != null)
            {
                _bossModelName = template.name;
                
                // 2) 호출 방식에 따른 파일명 추출
                // 2-1) variableAsset 방식
                // Unit is variableAsset and variableBundle is true
                if( ModelLoadingInfo.variableAsset &&
                    ModelLoadingInfo.variableBundle )
                {
                    _bossBundle = template.assetbundleName;
                }

                // 2-2) Resources.Load 방식
                // 로드(Unit_total/res/resources, CharacterResource.zip)
                else if (template.resourcesPath != string.Empty)
                {
                    _bossBundle = template.resourcesPath;
                }

                // 3) 예외 처리
                else
                {
                    Debug.LogError("template.assetbundleName is null or template.resourcesPath is null");
                }
            }
            else
            {
                Debug.LogError("template is null");
            }
        }

        // FindGameObjectWithTag finds only active objects, so the EventRaid object has to be
        // active already for the intro to be found.
        GameObject eventRaidObj = GameObject.FindGameObjectWithTag("EventRaid");
        if ( eventRaidObj != null )
        {
            eventRaidObj.SetActive( true );

            ModelController controller = eventRaidObj.GetComponent<ModelController>();
            if ( controller != null )
            {
                // Indexing [0] assumes the controller has at least one SequenceView child,
                // inactive ones included.
                _bossSequence = controller.GetComponentsInChildren<SequenceView>( true )[ 0 ];
            }
        }

        // The intro needs both a model name and a bundle. If either is missing, the players stay
        // visible and the battle may start right away.
        if ( IsValidBossSequence() == true )
        {
            // Player objects and their main models are hidden so the boss intro plays on an empty
            // field; they are not shown again in this method.
            foreach ( BattleActorDataGroup grp in _processData.Values )
            {
                if ( grp.Type != ActorType.PLAYER )
                    continue;

                if ( grp.Object == null )
                    continue;

                grp.Object.SetActive( false );
                grp.MainModel.SetActive( false );
            }

            // eventRaidObj is read here without a null check, so a valid boss sequence assumes the
            // EventRaid object was found.
            eventRaidObj.GetComponentInChildren<SequenceAnimationView>().PlayWithDelayedClip( "Close_Normal", 0.3f );
        }
        else
        {
            // 늦게 불러오면 모델 로딩 아직 다 안됐으니, 바로 불러서 처리 할것
            _dicProcessData = _processData;

            // 연출 필수 있는 지 없는지만 확인하기 때문에, 팀A or B 중 한팀만 확인한다.
            IEnumerator<BattleActorDataGroup> val = _processData.Values.GetEnumerator();
            val.MoveNext();

            bool hasPattern = val.Current.CheckValidAndHasPattern();
            // With no pattern the battle starts during caching; with a pattern, starting is left
            // to other code.
            if ( hasPattern == false )
            {
                StartBattle();
            }
        }
    }

    private bool IsValidBossSequence()
    {
        return ( string.IsNullOrEmpty( _bossModelName ) == false &&
            string.IsNullOrEmpty( _bossBundle ) == false );
    }

    protected override IEnumerator OnProcess_FirstBattleStart()
    {
        // 인트로 연출이 없는 경우
        if ( IsValidBossSequence() == false )
        {
            yield return new WaitForSeconds( 0.1f );
            yield break;
        }

        // 1) 모델 필드 생성
        int now_field_index = fieldDataInfos.First_Field_Index;
        // The event field sits at the first field's position at unit scale.
        _plot_main_field = new GameObject( "event" );
        _plot_main_field.transform.position = Pos[ now_field_index ];
        _plot_main_field.transform.localScale = Vector3.one;

        // 2) 플레이어
        foreach ( BattleActorDataGroup grp in _processData.Values )
        {
            if ( grp.Type != ActorType.PLAYER )
                continue;

            if ( grp.Object == null )
                continue;

            {
                // 미리 가져다 둔 보스 그룹에 붙이기
                var go = _bossSequence.transform.gameObject;
                go.SetActive( true );
                // The one shared sequence object is reparented to each player in turn, so with
                // more than one player it ends up under the last one.
                go.transform.parent = grp.Object.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;

                // 이펙트 처리
                EventActionInfo[] acts = TableManager.instance.eventActionData.GetEventActionData( 3 );
                _timeLineManager.AddDataArray( grp, acts );
            }


            // 3) 미리 가져다 둔 보스 조합하여 연출
            yield return StartCoroutine( PlayEventRaid( grp ) );
        }

        StartBattle();
    }

    protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_FieldClear()
    {
        yield return null; // 화면 정리 시간
    }

    //------------------------------------------------------------------

    protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
    {
        yield return StartCoroutine( GeneratePlayerField( TargetPos.First_Player, 0 ) );
    }

    protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
    {
        yield return null; // 처리할 데이터 없음.
    }

    protected override IEnumerator OnProcess_GenerateCurFieldActor()
    {
        // Raid actors are not generated here; this step only waits two seconds.
        yield return new WaitForSeconds( 2f );
    }
}
