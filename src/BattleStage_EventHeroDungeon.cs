using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleStage_EventHeroDungeon : BattleStage 
{
	protected override string GetSceneName_BattleUI() 
	{
		return "battleUI_Default";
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
        while (true)
        {
            // Resend every end of frame until SendBattleResult accepts. The batch event and win
            // action only run after that.
            isSendBattleResult = BattleManager.instance.SendBattleResult(BattleResult.Win);
            if (isSendBattleResult) break;

            yield return new WaitForEndOfFrame();
        }

		if(BattleBatch.instance != null)
		{
			BattleBatch.instance.OnBatchEvent(Batch.Vertex.condition_battle_win);
		}
		yield return StartCoroutine( OnEvent_ActorAction( ActorType.Friendly, batch.scene.action.type.win, null, true, FP._one ) );
	}

	/// <summary>
	/// Normal lose and event lose take the same path. Time over differs only in its finish type.
	/// </summary>
	public override void TryBattle_Lose()
	{
		StopBattle();
        OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
	}
	public override void TryBattle_EventLose()
	{
		StopBattle();
		OnPreBattleLose(BattleFinishType.Lose, WindowType.lose);
	}

	protected override IEnumerator OnProcess_Lose()
	{
		while(true)
		{
            // Retries every frame until the lose result is accepted.
            isSendBattleResult = BattleManager.instance.SendBattleResult(BattleResult.Lose);
            if(isSendBattleResult == true) break;
			yield return null;
		}
        //---------------------------------------------------------------------------
		yield return null;
    }

	public override void TryBattle_TimeOver()
	{
		StopBattle();
		OnPreBattleLose(BattleFinishType.TimeOver, WindowType.lose);
	}

	protected override IEnumerator OnProcess_TimeOver()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_Continue()
	{
		// 킬카운트 누적.
		EnumerateEnemyDic();

		// 전투 시간 타이머 멈추기.
		StopTimer( Timer.Type.TotalBattle );
		
		// UI 타이머 동기화.
		WidgetRoot widgetRoot = WindowManager.GetWidgetRoot( WindowType.BattleSelf );
		if( widgetRoot != null )
		{
			UUITimerItem uiTimer = widgetRoot.battleUI.TimerItem;
			if( uiTimer != null ) uiTimer.Timer_Sync( scriptProject.sf32Accurate_Time_Frame );
		}

		yield return null;
	}
	
	protected override IEnumerator OnCache()
	{
		while( true ) { if( scriptProject.s_fpIsBusyThread() == false ) break; yield return null; }
		
		Define.EXHIBITION_NUM curExNum = Define.EXHIBITION_NUM.Exhibition_Piece;
		// The background defaults to PEACE. The event's exhibition number is used only when the
		// user's exhibition differs from the event base and the event server is finished.
		if(GameInfo.server.UserData.user_exhibition.Equals(GameInfo.server.EventData.exhibition_base) == false)
		{
			if(GameInfo.server.IsEventServerFinish == true)
			{
				Server.EventInfo.CInfo info = GameInfo.server.EventData.exhibition_base;

				curExNum = (Define.EXHIBITION_NUM)info.exhibitionNum;
			}
		}
		BackGroundManager.PlaceOtherBackground BgType = BackGroundManager.PlaceOtherBackground.PEACE;
		// Kimchi and noodle share one background. Values not listed keep PEACE.
		switch(curExNum){
		case Define.EXHIBITION_NUM.Exhibition_Kimchi :		//김치
			BgType = BackGroundManager.PlaceOtherBackground.NoodleKimchi;
			break;
		case Define.EXHIBITION_NUM.Exhibition_Noodle :		//면
			BgType = BackGroundManager.PlaceOtherBackground.NoodleKimchi;
			break;
		case Define.EXHIBITION_NUM.Exhibition_Piece :		//용병
			BgType = BackGroundManager.PlaceOtherBackground.PEACE;
			break;
		}

		yield return StartCoroutine( backGroundManager.ChangeMapBackground( curFieldDataFirst, curFieldDataFirst.backgroundID, BgType ) );
		
		// 전체 캐릭터 로딩
		Material[] multiTextures = null;
		yield return StartCoroutine( LoadActor_Player( true, multiTextures ) );
		yield return StartCoroutine( LoadActor_Enemy( true, multiTextures ) );
		
		ResourceLoad.UnloadUnusedAssets();

		while( true ) { if( scriptProject.s_fpIsBusyThread() == false ) break; yield return null; yield return FP._zero; }

		scriptProject.s_fpSetBattleReady(true);		// 일단 배틀 준비 완료로 처리.
		while( scriptProject.s_fpIsBusyThread() == true ) { if( scriptProject.s_fpIsBusyThread() == false ) break; yield return null; yield return FP._zero; }			// 준비 완료가 될때까지 대기.

		// The ready flag and wait are done twice in a row.
		scriptProject.s_fpSetBattleReady(true);		// 일단 배틀 준비 완료로 처리.
		while( scriptProject.s_fpIsBusyThread() == true ) { if( scriptProject.s_fpIsBusyThread() == false ) break; yield return null; yield return FP._zero; }			// 준비 완료가 될때까지 대기.
	}

	// -------------------------------------------------------------------------------------------

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
	{
		yield return null;
	}

	protected override IEnumerator OnProcess_FieldClear()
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
		// This mode uses the base class generation for the current field.
		yield return base.StartCoroutine(GenerateCurFieldActor());
	}
}
