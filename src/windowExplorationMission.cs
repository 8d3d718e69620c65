/*
 * Exploration mission window with two tabs: missions that can start and missions in progress.
 * Opening subscribes to the static toggle, button-click and explore-finish events, then
 * InitExplore selects the tab stored in exploreType, shows that panel, closes the other, refreshes
 * both lists and shows the finish marker. Closing unsubscribes the same three handlers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// 탐색 미션
/// </summary>
public partial class windowExplorationMission : MainWindow
{	
	/// <summary>
	/// This is the selected tab as an index into toggleGroup; SetToggle reads it and OnClickToggle
	/// writes it.
	/// </summary>
	ExploreType exploreType;

	public ExplorationPossibleMission explorationPossibleMission;
	public ExplorationProcessingMission exploationProcessingMission;


	public LocalizeString[] PossibleLocalizeStrings;
	public LocalizeString[] ProcessingLocalizeStrings;


	/// <summary>
	/// 갱신 남은 시간 표기
	/// </summary>
	public LocalizeString RemindText;


	public ToggleGroupUI toggleGroup;

	/// <summary>
	/// 튜토 오브젝트
	/// </summary>
	public GameObject TutorialGameObject_1;
   
	public GameObject FinishObject;
	bool IsExploreInit;

	protected override WindowType GetWindowType()
	{
		return WindowType.explorationPreparelist;
	}
	
	protected override void InitWindow ()
	{

	}

	protected override IEnumerator OnProcess_Open()
	{
		// These events are static, so each += here is paired with a -= in OnProcess_Close.
		ToggleGroupUI.eventClickToggle += OnClickToggle;
		ButtonClickEvent.eventButtonClick += OnButtonClick;
		ExploreTeamDataMgr.eventExploreFinish += SetExploreFinish;

		InitExplore();

		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		ToggleGroupUI.eventClickToggle -= OnClickToggle;
		ButtonClickEvent.eventButtonClick -= OnButtonClick;
		ExploreTeamDataMgr.eventExploreFinish -= SetExploreFinish;

		yield return null;
	}

	void SetToggle()
	{


		toggleGroup.SetToggleOnIndex((int)exploreType);

		// The toggle handler is called directly with toggleGroup, so its group check passes and
		// the panels match the selected tab.
		OnClickToggle(0, (int)exploreType, toggleGroup);

	}

	void OnButtonClick(GameObject _obj)
	{




		// A click on the first toggle shows the possible list and closes the in-progress one. Any
		// other clicked object only starts the delay below.
		if(null != toggleGroup &&toggleGroup.toggleList != null && 0 < toggleGroup.toggleList.Count)
		{
			GameObject obj = toggleGroup.toggleList[0].gameObject;

			if(_obj == obj)
			{
				if(null != explorationPossibleMission)
				{

					explorationPossibleMission.Init();
				}

				if(null != exploationProcessingMission)
				{

					exploationProcessingMission.Close();

				}

			}


		}
	

		StartCoroutine(ButtonClickEvent.OnProcess_Delay());

	}

	void InitMission()
	{
		if(null != explorationPossibleMission)
		{

			explorationPossibleMission.InitExplore();
		}
		
		
		if(null != exploationProcessingMission)
		{
			exploationProcessingMission.InitExplore();
		}
	}



	

	public void Onclick_PossibleMission()
	{

		if(null != explorationPossibleMission)
		{

			explorationPossibleMission.Init();
		}



		if(null != exploationProcessingMission)
		{
			
			exploationProcessingMission.Close();
			
		}

	}

	public void Onclick_ProcessingMission()
	{

		if(null != explorationPossibleMission)
		{
			explorationPossibleMission.Close();
			
		}


		if(null != exploationProcessingMission)
		{
			
			exploationProcessingMission.Init();
		}



			

	}





	void OnChangeRefreshTIme(string hour, string min, string sec)
	{

		if(null != RemindText)
		{
			// The three strings fill the locale key's parameters, for example "01", "30", "05".
			RemindText.SetLocaleKey("ui_randomshop_refresh_timer", 
			                        new string[]{hour, min, sec});
		}
	}

	void OnChnageRefrshList()
	{
		SetToggle();

		InitMission();

	}

	void StartInitExplore()
	{
		InitExplore();
	}

	void SetExploreFinish(bool isOK)
	{
		if(null != FinishObject)
		{
			FinishObject.SetActive(isOK);
		}
	}

	/// <summary>
	/// 고른 탭(가능/진행 중)과 두 목록, 끝난 탐험 표시.
	/// </summary>
	void InitExplore()
	{
		IsExploreInit = true;
		SetToggle();
		InitMission();
		// The finish marker is shown when at least one exploration has finished; for example, 2
		// finished shows it and 0 hides it.
		SetExploreFinish(0 < ExploreMissionMgr.Instance.GetFinishCount());
	}

	void OnClickToggle(int _prev_index, int _cur_index, ToggleGroupUI _group)
	{
		// Toggle events from other groups come through the same static event and are ignored here.
		if (_group != toggleGroup)
			return;

		// Index 0 is assumed to be PossibleMission, which opens the possible list; any other index
		// opens the in-progress list.
		exploreType = (ExploreType)_cur_index;
		if (ExploreType.PossibleMission == exploreType)
			Onclick_PossibleMission();
		else
			Onclick_ProcessingMission();
	}

	/// <summary>
	/// 끝난 탐험을 모두 받는다 (결과는 일괄 완료 창).
	/// </summary>
	public void Onclick_BatchClear()
	{
		// With no finished explorations nothing happens. Otherwise all finishes are requested and
		// the batch clear sub-window opens.
		if (0 < ExploreMissionMgr.Instance.GetFinishCount())
		{
			ExploreTeamDataMgr.Instance.TryExploreFinishAll();
			UIMgr.OpenSubWindow(SubWindowType.explorationBatchClear);
		}
	}
}
