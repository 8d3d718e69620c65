using Global;
using PolProtocol;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RewardWindow : MainWindow
{
	// 경험치바 초기 표현량
	private const float EXP_BAR_VALUE = 1.0f;

	// 하단 대화 UI
	public BattleResultUI resultUI;

	// 등급
	public ActorGradeUI mapGrade;

	// 전투에 소모한 시간
	public CombatTimeUI combatTimeUI;

	//팀 레벨
    public Text teamLevelText;
    public Text GetExpText;
    public LocalizeString teamNextExpText;
    public ExpBarUI teamExpBar;
    public RewardActorTeam rewardActorTeam;

	public RewardListUI rewardListUI;

	public PackageBuffGroup buffGroupUI;

	public TooltipData_TitleDesc gradeTooltip;
	public RewardButtonGroup rewardBtnGroup;
	//레벨 해금 컨텐츠
	private GDS_ClientDefine.GDS_ContentsUnlock _levelUnlock;
	//맵 해금 컨텐츠
	private GDS_ClientDefine.GDS_ContentsUnlock _mapUnlock;

	public GameObject TutorialGameObject_1;
	
	public GameObject TutorialGameObject_2;

	// 진행 프로세스
	private System.Collections.IEnumerator _process;

	// 알아서 반복
	private bool _tryRepeatBattle;
	private IEnumerator _RepeatBattleProcess;
	[SerializeField]
	private GameObject[] EndlessTower_InactiveObj;
	
	//알아서 반복 프로세스 대기
	public float repeatBattleWaitValue = 3f;

	protected override WindowType GetWindowType()
	{
		return WindowType.winReward;
	}

	protected override void InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open()
	{
		ClientData cd = Global_Util.GetClientData();
		if (cd == null)
		{
			Debug.LogError("Client Data Load Fail !!! : winReward");
			yield break;
		}

		GameHandler.Instance.manager.EventSubWindow += OnOpenSubWindow;
		StageData currentStageData = GameHandler.Instance.manager.GetCurrentStageData();
		if (currentStageData != null)
		{
			if (resultUI != null)
			{
				resultUI.UpdateStageRecord();
			}

			// 등급 정보 표시.
			if (mapGrade != null && gradeTooltip != null)
			{
				// 체크한 모든 미션이 완료 -> 'S'
				// 그 외.
				// 로그에 체크한 미션 중 Result Rating 붙은 미션이 있을 경우 해당 미션이 클리어되지 않은 경우 'F' 혹은 '0리'
				// 그 외 완료 (체크한 미션+5등급) -> 'A"
				// (체크한 미션+5) ~ (체크한 미션) -> 'B'
				// (체크한 미션-1) 이하 -> 'C'

				SortedDictionary<int, int> Rating_Missions = Helper_MissionInfo.GetRatingInfo(Global_Define.MapDifficultyCheckIndex);
				// Each rating mission not yet cleared adds one and each failed mission takes one
				// back, so a failed mission counts zero and a negative total means failures
				// outweighed open missions.
				int count = Rating_Missions.Count;
				int progressingMissions = 0;
				foreach (var mission in Rating_Missions.Values)
				{
					if (!currentStageData.ClearedMissions.Contains(mission))
					{
						progressingMissions++;
					}
					if (currentStageData.FailedMissions.Contains(mission))
					{
						progressingMissions--;
					}
				}

				int star = 0;
				int starMissionCount = 0;
				if (Rating_Missions.TryGetValue((int)currentStageData.Rating, out star) == true)
				{
					// Rating indexes from the top, so with 5 rating missions a rating of 2 gives 5
					// - 2 + 1 = 4 missions for the star. It stays 0 when the rating has no entry.
					starMissionCount = Rating_Missions.Count - currentStageData.Rating + 1;
				}

				
				
				// When addCount is below 1 the grade falls to F, both here and in the negative
				// branch when no star was found.
				int addCount = starMissionCount + GlobalConst.nThreeStarRange;

				var grade = MapGradeType.S;
				if (progressingMissions < 0)
				{
					if (star == 0 && addCount < 1)
						grade = MapGradeType.F;
					else
						grade = MapGradeType.C;
				}
				else
				{
					if (addCount < 1)
						grade = MapGradeType.F;
					else
					{
						if (progressingMissions == 0)
							grade = MapGradeType.S;

						else if (addCount >= starMissionCount + GlobalConst.nThreeStarRange) // A
							grade = MapGradeType.A;

						else if (addCount >= starMissionCount + GlobalConst.nTwostarRange) // B
							grade = MapGradeType.B;
						else 
							grade = MapGradeType.C;
					}
				}

				// Idle maps show no grade at all, whatever the missions gave.
				if (currentStageData.GetMapInfoData().IdleGameMap == 1)
					grade = MapGradeType.NONE;

				mapGrade.SetGradeLevel(grade);
				gradeTooltip.enabled = false;
			}

			// 활성화된 전투 경과 시간 체크 컴포넌트 중지.
			if (combatTimeUI != null)
			{
				combatTimeUI.StopChecker();
				// An idle time under one second means a normal battle, so the shown time is finish
				// minus start. Otherwise the idle duration is shown.
				if (currentStageData.IdleRewards.IdleTime < 1)
					combatTimeUI.SetTime(currentStageData.FinishedBattleTime - currentStageData.StartBattleTime);
				else
					combatTimeUI.SetTime(currentStageData.IdleRewards.IdleTime);
			}

			// 레벨 해금 컨텐츠가 있다면
			if (currentStageData.ContentsUnlock != null)
			{
				// 레벨 해금
				if (currentStageData.ContentsUnlock.ContractState == Global_Define.UpdateState_Unlock)
				{
					_levelUnlock = currentStageData.ContentsUnlock;
				}
				// 맵 해금
				else if (currentStageData.ContentsUnlock.ContractState == Global_Define.UpdateState_UnMap)
				{
					_mapUnlock = currentStageData.ContentsUnlock;
				}
			}
		}

		// The level-up effect on the scene's actor list is turned off while this window is open.
		ActiveMainWindow.BaseScene.ActorListUI.SetActiveLevelUPEffect(false);

		// The tutorial objects are shown a frame later, after the opening work is done.
		StartCoroutine(OnProcess_BeginTutorial());

		// 터치 UI 정리.
		TouchSlotUI.eventClick += new System.Action<TouchSlotUI, UnityEngine.EventSystems.PointerEventData>(OnClick_TouchItem);
	}

	protected override IEnumerator OnProcess_Close()
	{
		// Unsubscribed here so a closed window never reacts to later sub-window events.
		GameHandler.Instance.manager.EventSubWindow -= OnOpenSubWindow;
		if (resultUI != null)
		{
			resultUI.ClearSeconds();
		}
		if (combatTimeUI != null)
		{
			combatTimeUI.StopChecker();
		}

		if (rewardListUI != null)
		{
			rewardListUI.Close();
		}

		// 실행중인 프로세스가 있다면 해제한다.
		if (_process != null)
		{
			// Stopped before the touch handler is removed, so no running step fires after close.
			StopCoroutine(_process);
			_process = null;
		}

		// A new delegate for the same instance method compares equal, so this removes the handler
		// added on open.
		TouchSlotUI.eventClick -= new System.Action<TouchSlotUI, UnityEngine.EventSystems.PointerEventData>(OnClick_TouchItem);

		// 열린 하위 창을 정리한다.
		yield return OnProcess_ShowSubWindow(null);

		// 닫기 프로세스 종료를 알린다.
		yield return OnProcess_CloseProcessEnd();
	}

	private void OnOpenSubWindow(SubWindowType _type)
	{
		// Any sub-window opening hides the team level-up effect so it does not show over the
		// sub-window.
		CloseLevelUPEffect();
	}

	private void CloseLevelUPEffect()
	{
		if (null != rewardActorTeam)
		{
			rewardActorTeam.SetActiveLevelUPEffect(false);
		}
	}

	private void SendContentMapIDUnlock()
	{
		// Cleared after sending so the same map unlock notice is only sent once.
		AddContentNotice(_mapUnlock.ID);
		_mapUnlock = null;
	}

	private IEnumerator OnProcess_BeginTutorial()
	{
		yield return null;
		if (TutorialGameObject_1 != null)
			TutorialGameObject_1.gameObject.SetActive(true);
		if (TutorialGameObject_2 != null)
			TutorialGameObject_2.gameObject.SetActive(true);

	}

	/// <summary>
	/// Only runs the repeat when the stage was cleared and repeat battle is on for it. Either way
	/// the repeat flag is reset at the end.
	/// </summary>
	private IEnumerator OnProcess_RepeatBattle()
	{
		StageData currentStageData = GameHandler.Instance.manager.GetCurrentStageData();
		if (currentStageData != null && currentStageData.ClearStage && GameHandler.Instance.manager.IsRepeatBattle(currentStageData.StageID))
		{
			
			//알아서 반복 연출 추가를 위해 코드 추가
			SubWindow_RepeatBattle_Notice subWindow = GetSubWindow(SubWindowType.repeatBattleNotice).GetComponent<SubWindow_RepeatBattle_Notice>();
			if (subWindow != null)
			{
				subWindow.text_repeatBattle.text = Global_Util.GetLocalizeText_DB("19007");
				yield return StartCoroutine(OnProcess_ShowSubWindow(subWindow));
			}

            // Unscaled time keeps the three-second notice wait running even when time scale is
            // zero.
            float _timenow = UnityEngine.Time.unscaledTime;
            while (UnityEngine.Time.unscaledTime - _timenow < 3f)
            {
                yield return null;
            }

            // The notice is closed before the next battle is requested.
            yield return StartCoroutine(OnProcess_ShowSubWindow(null));
			GameHandler.Instance.manager.Event_RepeatBattle (currentStageData);
			_tryRepeatBattle = false;
		}
		else
		{
			_tryRepeatBattle = false;
		}
	}

}
