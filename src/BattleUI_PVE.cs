/*
 * Controls the scenario battle screen: region name, field step, the friend slot, the first-field
 * sequence notice, and two lists of objects hidden during scenario sequences and during the battle
 * tutorial. Init and ReInit both reset these displays, but only Init subscribes, and Release
 * removes the handlers. Static scenario events drive the flow: the first-field sequence hides
 * sequenceHideList and the friend slot and shows the notice, and its end restores the list at once
 * and hides the notice five seconds later. While the stage reports a tutorial, tutorialHideList
 * stays hidden until the tutorial-start event shows it, and _tutorialObjectHide records which of
 * these states applies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

//------------------------------------------------------------------------------------
// BattleUI_PVE
//------------------------------------------------------------------------------------
public sealed partial class BattleUI_PVE : BattleUI
{
	//------------------------
		// UI
	public Text regionNameText = null;
	public Text battleFieldStepText = null;
	
	public GameObject friendSlotObject = null;

	public GameObject firstSequenceObject = null;
	public Text firstSequenceDesc = null;

	/// <summary>
	/// Objects shown or hidden together around scenario sequences; the friend slot is skipped when
	/// this list is applied and is handled by SetVisibleFriendUI instead.
	/// </summary>
	public List<GameObject> sequenceHideList = null;
	public List<GameObject> tutorialHideList = null; // 튜토리얼 플레이시 UI 숨김 오브젝트 리스트

	public BattlePauseButton _pauseButton = null;
	public BattleOption _pauseBattleOption = null;

	bool _tutorialObjectHide = false; // 튜토리얼 플레이 오브젝트가 숨겨졌는지 여부

	//==================================================
	// MonoBehavior override & BattleUI_PVE override
	//==================================================
	protected override void ReInit()
	{
		// ReInit repeats Init's display reset without subscribing again, so calling it after Init
		// adds no duplicate handlers.
		InitTutorialCheck();
		InitRegionName();
		InitFieldStep();
		SetActiveFirstSequenceObject(false);
		SetVisibleFriendUI(true);
	}
	
	protected override void Init()
	{
		InitTutorialCheck();
		InitRegionName();
		InitFieldStep();
		SetActiveFirstSequenceObject(false);
		SetVisibleFriendUI(true);

		// These events are reached through the BattleHandle and BattleStage_Scenario types rather
		// than an instance, so the handlers stay attached after this component is gone unless
		// Release removes them.
		BattleHandle.eventChangedFieldStep += OnChangedFieldStep;

		BattleStage_Scenario.eventHideSequenceObject += OnHideSequenceObject;
		BattleStage_Scenario.eventBeginFirstFieldSequence += OnStartScenarioSequence;
		BattleStage_Scenario.eventEndFirstFieldSequence += OnEndScenarioSequence;
		battleStage.eventStartBattleTutorial += OnStartBattleTutorial;

		battleStage.eventPause += OnPause;
	}
	
	protected override void Release()
	{
		BattleHandle.eventChangedFieldStep -= OnChangedFieldStep;

		BattleStage_Scenario.eventHideSequenceObject -= OnHideSequenceObject;
		BattleStage_Scenario.eventBeginFirstFieldSequence -= OnStartScenarioSequence;
		BattleStage_Scenario.eventEndFirstFieldSequence -= OnEndScenarioSequence;
		battleStage.eventStartBattleTutorial -= OnStartBattleTutorial;
		
		battleStage.eventPause -= OnPause;

		// IsTutorialPlaying is cleared on release unless the tutorial objects are still hidden,
		// which is the case when a tutorial was playing and its start event never came.
		if(!_tutorialObjectHide)
			battleStage.IsTutorialPlaying = false;
	}
	//==================================================

	//==================================================
	// private function
	//==================================================
	private void SetRegionName(string _region_name)
	{
		if (null != regionNameText)
		{
			regionNameText.text = _region_name;
		}
	}
	
	/// <summary>
	/// 전투 튜토리얼 중이면 튜토리얼이 시작될 때까지 튜토리얼 UI 를 숨겨 둔다.
	/// </summary>
	void InitTutorialCheck()
	{
		// The flag is reset first so that a run without a tutorial leaves it false.
		_tutorialObjectHide = false;
		if (null != battleStage && battleStage.IsTutorialPlaying && null != tutorialHideList)
		{
			for (int index = 0; index < tutorialHideList.Count; ++index)
			{
				if (null != tutorialHideList[index])
				{
					tutorialHideList[index].SetActive(false);
				}
			}
			_tutorialObjectHide = true;
		}
	}

	/// <summary>
	/// 지역 이름: 지금 전투 맵의 이름.
	/// </summary>
	void InitRegionName()
	{
		BattleHandle handle = BattleHandle.GetCurrentBattleHandler<BattleHandle>();
		SetRegionName((null != handle) ? LocalizeMgr.GetLocalizeString(handle.GetMapName()) : string.Empty);
	}

	/// <summary>
	/// 친구 영웅 슬롯을 연출 중에는 숨기고 전투 중에는 보인다.
	/// </summary>
	void SetVisibleFriendUI(bool _is_visible)
	{
		// Compares activeSelf first so SetActive is called only on a real change.
		if (null != friendSlotObject && friendSlotObject.activeSelf != _is_visible)
		{
			friendSlotObject.SetActive(_is_visible);
		}
	}

	/// <summary>
	/// 첫 전장 연출이 시작되면 UI 를 숨기고 첫 연출 안내를 보인다.
	/// </summary>
	private void OnStartScenarioSequence()
	{
		SetSequenceHideObjectList(false);
		SetActiveFirstSequenceObject(true);
	}

	void InitFieldStep()
	{
		if (null != battleStage)
		{
			BattleUI.SetFieldStep(battleFieldStepText, battleStage.curBattleFieldIndex, battleStage.maxBattleFieldCount);
		}
	}
	
	void OnChangedFieldStep()
	{
		if (null != battleStage)
		{
			BattleUI.SetFieldStep( battleFieldStepText, battleStage.curBattleFieldIndex, battleStage.maxBattleFieldCount );
			// Each call starts its own 3-second timer, and earlier timers are not stopped. With
			// changes at 0 s and 2 s, the first timer hides the text at 3 s.
			StartCoroutine(OnProcess_BattleFieldStep());

			battleFieldStepText.gameObject.SetActive(true);
		}
	}

	IEnumerator OnProcess_BattleFieldStep()
	{
		yield return new WaitForSeconds(3f);
		
		if(null != battleFieldStepText)
			battleFieldStepText.gameObject.SetActive(false);
	}

	private void OnHideSequenceObject(bool _is_hide)
	{
		// The event says whether to hide, while this method takes whether to show, hence the
		// negation.
		SetSequenceHideObjectList(!_is_hide);
	}

	private void SetActiveFirstSequenceObject(bool _is_on)
	{
		if (null != firstSequenceObject)
		{
			if (_is_on != firstSequenceObject.activeSelf)
			{
				firstSequenceObject.SetActive(_is_on);
			}
		}
	}

	private void OnEndScenarioSequence()
	{
		SetSequenceHideObjectList(true);
		// The UI comes back at once, while the first-sequence notice stays up for five more
		// seconds.
		StartCoroutine(OnProcess_HideFirstSequenceObject());
	}

	IEnumerator OnProcess_HideFirstSequenceObject()
	{
		yield return new WaitForSeconds(5.0f);

		SetActiveFirstSequenceObject(false);
	}

	private void SetSequenceHideObjectList(bool _is_show)
	{
		//hide
		if (null != sequenceHideList)
		{
			int listSize = sequenceHideList.Count;
			for(int index = 0 ; index < listSize ; ++index)
			{
				if( null != sequenceHideList[index] &&
					friendSlotObject != sequenceHideList[index])
				{
					sequenceHideList[index].SetActive(_is_show);
				}
			}
		}

		SetVisibleFriendUI( _is_show);

		// When neither pause reference is set, both are looked up on the listed objects; if
		// several objects carry the component, the last one found is kept.
		if (null == _pauseButton && null == _pauseBattleOption)
		{
			int listSize = sequenceHideList.Count;
			for(int index = 0 ; index < listSize ; ++index)
			{
				if( null != sequenceHideList[index] )
				{
					BattlePauseButton _pause = sequenceHideList[index].GetComponent<BattlePauseButton>();
					if (null != _pause)
					{
						_pauseButton = _pause;
					}

					BattleOption _option = sequenceHideList[index].GetComponent<BattleOption>();
					if (null != _option)
					{
						_pauseBattleOption = _option;
					}
				}
			}
		}

		// 배틀 튜토리얼 플레이중일때 튜토리얼 UI 숨김
		// 배틀 튜토리얼 플레이가 아닌 경우엔 아래 조건문을 타지 않게됨
		if (null != battleStage && true == battleStage.IsTutorialPlaying)
		{
			// Runs after the list is shown, so the tutorial UI stays hidden until
			// OnStartBattleTutorial reveals it; it also sets the flag that Release checks.
			int listSize = tutorialHideList.Count;
			for (int index = 0; index < listSize; ++index)
			{
				if(null != tutorialHideList[index])
				{
					tutorialHideList[index].SetActive(false);
				}
			}

			_tutorialObjectHide = true;
		}
	}

	private void OnPause()
	{
		if (null != _pauseButton)
		{
			_pauseButton.TogglePause();
		}
	}

	// 배틀 튜토리얼 시작했는지에 대한 이벤트 처리
	private void OnStartBattleTutorial()
	{
		// Shows tutorialHideList only if the stage still reports a tutorial, and clears the flag
		// so that Release will reset IsTutorialPlaying.
		if (null != battleStage && true == battleStage.IsTutorialPlaying)
		{
			int listSize = tutorialHideList.Count;
			for (int index = 0; index < listSize; ++index)
			{
				if (null != tutorialHideList[index])
				{
					tutorialHideList[index].SetActive(true);
				}
			}
			
			_tutorialObjectHide = false;
		}
	}

	//==================================================
}
