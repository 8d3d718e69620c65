/*
 * Window that shows another player's heroes. Opening asks LobbyMgr for the visited player's team
 * by account id. The reply reaches OtherPlayerActorList, which calls SelectActor, and SelectActor
 * passes the chosen hero to the info, view and equipment panels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ProtoDefine.GameProtocol;

//이 윈도우는 다른 유저가 보유한 캐릭터 리스트를 보여준다
public class OtherPlayerActorWindow : MainWindow
{
	// Inspector 데이터.
	public OtherPlayerActorList actorListUI	= null;
	public HeroInfoWindow_Info heroInfoUI	= null;
	public HeroInfoWindow_View viewUI		= null;	
	public HeroInfoWindow_InventoryInfo inventoryInfoUI = null;

	protected override WindowType GetWindowType()
	{
		return WindowType.otherPlayerActor;
	}

	public override LobbyViewType GetLobbyViewType()
	{
		return LobbyViewType.ActorInfo;
	}
	//--------------------------------------------------------
	protected override void InitWindow()
	{
	}

	//--------------------------------------------------------
	protected override IEnumerator OnProcess_Open()
	{
		// 방문 중인 유저의 영웅 목록을 요청 (답은 actorListUI 가 받는다)
		LobbyMgr.Instance.TryOtherPlayerTeam(LobbyMgr.Instance.otherPlayerLobbyData.userData.accountID);
		yield return null;
	}

	//--------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}

	//--------------------------------------------------------
	public void SelectActor(BattleActorData _data)
	{
		// Heroes with an id of 0 or less leave all three panels as they were.
		if( 0 < _data.actorID )
		{
			// 정보 갱신.
			if (null != this.heroInfoUI)
			{
				this.heroInfoUI.Init(_data);
			}

			// 히어로 뷰 갱신.
			if (null != this.viewUI)
			{
				this.viewUI.Init(_data);
			}

			//장비 정보
			if(null != this.inventoryInfoUI)
			{
				this.inventoryInfoUI.Init(_data);
			}
		}
	}
}
