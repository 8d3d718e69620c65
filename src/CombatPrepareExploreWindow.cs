/*
 * Runs the screen where the player builds the exploration team and sends it out. While the window
 * is open it listens for hero-card touches and for the start animation's state event. Each touch
 * toggles a hero in or out of exploration team 0 and saves the team through BattleTeamMgr. The
 * deploy button only plays the start animation; OnExplorationStart sends the mission request, and
 * only when the team's hero count matches the selected exploration's ReqActorCount. Both handlers
 * are removed when the window closes.
 */
using System.Collections;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;
using UnityEngine;
using UnityEngine.UI;

public class CombatPrepareExploreWindow : MainWindow
{
    public ExploreActorList         actorListUI;
    public ExploreInfo              exploreInfo;
    public ExploreComabtPower       exploreComabtPower;
	public CombatPrepare_RecommandCombatPower    recommandCombatPower;
    public Animator                 prepareExploreAnimator;
    public ExploreProbability       Probability;
    public ExploreProbability       subProbability;
	public ActorAttributeGroup		SubActorAttributeGroup;
	public ActorSlotGroup			actorSlotGroup;
	public LocalizeString			Text_QuickFormation;
    public GameObject TutorialGameObject_1;
	public Button RecommandButton;
    
    GDS_ClientDefine.GDS_Explore                        _gdsExplore         = null;
    DefExplore                                          _defExplore         = null;
    int                                                 _defSeqIndex        = 0;

    int TeamSlotCount = 0;

    LobbyExtendArea_ExploreCombatPrepare      _extendArea      = null;
    
    List<GDE_ActorClass>                               classLists      = new List<GDE_ActorClass>();
    List<GDE_ActorElement>                             elementLists      = new List<GDE_ActorElement>();

    List<ActorData>                             _actorRecommandList = new List<ActorData>();

    bool IsExploreRecommandCompleted = false;
	
	protected override WindowType GetWindowType()
	{
		return WindowType.explorationPrepare;
	}

	public override LobbyViewType GetLobbyViewType()
	{
		return LobbyViewType.CombatExplorePrepare;
	}

	protected override void InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open()
	{
		// This is looked up on every open. When none exists in the scene, InitLobby skips clearing
		// the displayed team.
		_extendArea = FindObjectOfType<LobbyExtendArea_ExploreCombatPrepare>();
		InitLobby();
		ExplorationStart.OnStateExplorationStart += OnExplorationStart;
		TouchSlotUI.eventClick += OnTouchSlot;
		// Switches the exploration team index to 0, which is the same team that OnTouchSlot edits
		// and OnExplorationStart reads.
		BattleTeamMgr.Instance.ChangeBattleTeamIndex(BattleTeamType.Exploration, 0);
		if (null != actorListUI)
			actorListUI.Init();
		yield break;
	}

	protected override IEnumerator OnProcess_Close()
	{
		// The handlers are removed here so that touches and animation events stop reaching a
		// closed window.
		ExplorationStart.OnStateExplorationStart -= OnExplorationStart;
		TouchSlotUI.eventClick -= OnTouchSlot;
		yield break;
	}

	/// <summary>
	/// 목록의 영웅을 누르면 탐험 팀에 넣는다 (이미 팀이면 뺀다); 팀을 저장한다.
	/// </summary>
	void OnTouchSlot(TouchSlotUI _slot, UnityEngine.EventSystems.PointerEventData _event_data)
	{
		ActorCardSlotUI card = _slot.GetComponent<ActorCardSlotUI>();
		BattleTeam team = BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, 0);
		ActorData actor = (null != card) ? card.slotData.actorData : null;
		if (GameSlotType.TotalList_ActorCardSlot != _slot.touchSlotType || null == actor || null == team)
			return;

		// The touch works on a copy, so the team only changes through TrySaveBattleTeam. Example:
		// with serials {5, empty, empty}, touching hero 7 finds no 7, takes the first empty slot
		// and saves {5, 7, empty}. Touching hero 5 then finds it at index 0, clears actor and
		// saves {empty, 7, empty}.
		ulong[] serials = (ulong[])team.actorSerialArray.Clone();
		int index = System.Array.IndexOf(serials, actor.actorSerialID);
		if (index < 0)
			index = System.Array.IndexOf(serials, ActorDataMgr.EmptyActorSerial);
		else
			actor = null;
		// The index stays negative when the hero is new and the team has no empty slot; in that
		// case nothing is saved.
		if (0 <= index)
		{
			serials[index] = (null != actor) ? actor.actorSerialID : ActorDataMgr.EmptyActorSerial;
			BattleTeamMgr.Instance.TrySaveBattleTeam(BattleTeamType.Exploration, 0, serials);
		}
	}

    void InitLobby()
    {
        if (null != _extendArea)
        {
            _extendArea.ClearBattleTeam();
        }
    }
    
    void AddClassGroup(GDS_ClientDefine.GDS_Explore gdsExplore, List<GDE_ActorClass> actorClassList)
    {
        if (gdsExplore != null && actorClassList != null)
        {
            // The list is emptied first, so it ends up holding exactly the sheet's three
            // recommended classes, in that order.
            actorClassList.Clear();
            actorClassList.Add(gdsExplore.RecClass1);
            actorClassList.Add(gdsExplore.RecClass2);
            actorClassList.Add(gdsExplore.RecClass3);
        }
    }
    void AddClassElement(GDS_ClientDefine.GDS_Explore gdsExplore, List<GDE_ActorElement> actorElementList)
    {
        if (gdsExplore != null && actorElementList != null)
        {
            // The list is emptied first, so it holds only the three recommended elements, in
            // order.
            actorElementList.Clear();
            actorElementList.Add(gdsExplore.RecElement1);
            actorElementList.Add(gdsExplore.RecElement2);
            actorElementList.Add(gdsExplore.RecElement3);
        }
    }

    
	public void Onclick_DeployTeam()
	{
        // Only the animation starts here. The start request comes from OnExplorationStart when the
        // animation's state event fires.
        if (null != prepareExploreAnimator)
			prepareExploreAnimator.SetTrigger("PlayAni");
	}

    // The start animation has ended: the exploration team sets off on the picked exploration when it holds the
    // exploration's number of heroes (ReqActorCount).
    void OnExplorationStart(bool _start)
    {
        List<ulong> serials = new List<ulong>(BattleTeamMgr.Instance.GetBattleTeam(BattleTeamType.Exploration, 0).actorSerialArray);
        // Empty slots are dropped before counting. A team {5, empty, 9} for an exploration with
        // ReqActorCount 3 counts as 2, so the select-hero message shows and no request is sent.
        serials.RemoveAll(serial => ActorDataMgr.EmptyActorSerial == serial);
        GDS_ClientDefine.GDS_Explore explore = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(ExploreMissionMgr.Instance.selectedExploreId);
        if (serials.Count != explore.ReqActorCount)
        {
            Helper_MsgBox.ShowMsg("ui_explore_selecthero");
            return;
        }
        ExploreMissionMgr.Instance.TryStartExploreMission(ExploreMissionMgr.Instance.selectedExploreId, serials);
    }

    void OnChangedExploreTeam(bool _IsOK)
	{
        // When _IsOK is true, quick formation is enabled (its button text and the recommend
        // button) along with touching the extend area. When false, the text switches to the
        // select-hero prompt, the recommendation is marked done and the recommend button is
        // disabled.
        if(null != _extendArea)
            _extendArea.isTouch = _IsOK;
		string LocalOKText = string.Empty;
		if (_IsOK == true)
		{
			LocalOKText = "ui_hero_btn_quick_formation_c";
            IsExploreRecommandCompleted = false;
            UIMgr.SetInteractiveButton(RecommandButton, true);
        }
		else
		{
			LocalOKText = "ui_explore_selecthero";
            IsExploreRecommandCompleted = true;
            UIMgr.SetInteractiveButton(RecommandButton, false);
        }
		
		if (null != Text_QuickFormation)
			Text_QuickFormation.SetLocaleKey(LocalOKText);
	}

    void FindActorInCome(List<ActorData> suitable, ulong serialId)
    {
        // Only logs each entry that matches serialId or is null. It changes no state and returns
        // nothing.
        foreach (ActorData target in suitable)
        {
            if (target == null || serialId == target.actorSerialID)
            {
                Debug.Log("Good Find!" + serialId);
            }
        }
    }
}
