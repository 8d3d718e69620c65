/*
 * Sets up the single-arena minor defence team. On open, it subscribes to slot touches and team
 * member changes, reloads the hero list and lets the lobby's combat-prepare area take touches; on
 * close, it undoes each of these and resets its flags. A touched slot opens the hero info window,
 * and member changes refresh whether the save button shows. Saving sends team 0 of
 * SingleArenaMinorDefense to BattleTeamMgr.TrySaveBattleTeam, only when that team has members.
 */
using System.Collections;
using UnityEngine;

public partial class SingleArenaMinorDefenseWindow : MainWindow
{
	public CombatPrepare_ActorList actorList;
	public BattleTeamCombatPower combatPower;
	public LocalizeString btnText;

	//Description Animation
	public LocalizeString descText;

	//Battle Bonus Animation
	public CombatPositionBonus positionBonus;
	public CombatLeaderSkillBonus combatLeaderSkillBonus;

	LobbyExtendArea_CombatPrepare _extendArea;

	bool _isGotoLobby = false;
	bool _isGotoActorWin = false;
	bool _isEscape = false;

	//[base]MainWindow
	protected override WindowType GetWindowType()
	{
		return WindowType.singleArenaMinorDefense;
	}

	public override LobbyViewType GetLobbyViewType ()
	{
		return LobbyViewType.CombatPrepare;
	}

	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Subscribes what OnProcess_Close removes, reloads the hero list and lets the lobby area take
	/// touches for deploying.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		// Found again each time the window opens; if the scene has none, the touch flag is left
		// alone on both open and close.
		_extendArea = FindObjectOfType<LobbyExtendArea_CombatPrepare>();
		TouchSlotUI.eventClick += this.OnTouchSlot;

		BattleTeamMgr.eventChangedBattleTeamMember += this.OnChangedBattleTeamMember;

		if( null != actorList )
		{
			actorList.ReloadActorDataList();
		}

		if( null != _extendArea )
		{
			_extendArea.isTouch = true;
		}

		// Runs once the subscriptions are in place, so the button reflects the team as it is at
		// open and then follows OnChangedBattleTeamMember.
		SetDeployButton();

		yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		if( null != _extendArea )
		{
			_extendArea.isTouch = false;
		}
		
		_isGotoLobby = false;
		_isGotoActorWin = false;
		_isEscape = false;

		TouchSlotUI.eventClick -= this.OnTouchSlot;

		BattleTeamMgr.eventChangedBattleTeamMember -= this.OnChangedBattleTeamMember;
		
		yield return null;
	}

	protected override void OnEscapeProcess()
	{
		// Escape goes through the same close path as the close button.
		OnClickCloseBtn();
	}

	void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		SetDeployButton();
	}

	void ReloadActorModel()
	{
		if(null != _extendArea)
		{
			_extendArea.LoadBattltTeamActor();
		}
	}

	void OnTouchSlot(TouchSlotUI _slot, UnityEngine.EventSystems.PointerEventData _event_data)
	{
		// Every touched slot opens the hero info window, whatever slot it was.
		_isGotoActorWin = true;
		UIMgr.OpenWindow(WindowType.actorInfo);
	}

	public void OnClickCloseBtn()
	{
		_isEscape = false;
		CloseWindow();
	}

	/// <summary>
	/// 방어 팀에 영웅이 있어야 저장 버튼이 보인다.
	/// </summary>
	void SetDeployButton()
	{
		BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.SingleArenaMinorDefense, 0);
		// Shown only when team 0 exists and is not empty; OnClickDeploy repeats this check, so an
		// empty team is never saved.
		if (null != btnText)
			UIMgr.SetActive(btnText.gameObject, null != team && false == team.IsEmpty());
	}

	/// <summary>
	/// 방어 팀 저장.
	/// </summary>
	public void OnClickDeploy()
	{
		BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.SingleArenaMinorDefense, 0);
		// The team's actorSerialArray is what gets saved, under the same team type and index that
		// were read.
		if (null != team && false == team.IsEmpty())
			BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.SingleArenaMinorDefense, 0, team.actorSerialArray);
	}
}
