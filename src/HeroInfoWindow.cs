/*
 * Main hero-info window. Opening and closing run through SetModeEnable, which hooks or unhooks the
 * events, resets the help pages and shows the hero list, or closes every panel. The growup,
 * promote, transcend, option and accessory buttons open their panels on top, unless the 3D view is
 * still loading. Mode events from ActorDataMgr and assessment sub-window events hide or show the
 * hero list. OnClickNext steps through the help pages using _index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class HeroInfoWindow : MainWindow
{
	public HeroInfoWindow_Info heroInfoUI;
	public HeroInfoWindow_View viewUI;
	public HeroInfoWindow_ActorList actorListUI;
	public HeroInfoWindow_InventoryInfo inventoryInfoUI;

	public ActorOptionWindow optionWinodw;
	public ActorGrowupWindow growupWindow;
	public ActorPromotionWindow promotionWindow;
	public ActorTranscendenceWindow transcendenceWindow;
	public ActorAccessoryPromotionWindow accessoryPromotionWindow;
	public ActorAccessoryEnhanceWindow accessoryEnhanceWindow;

	public GameObject triggerObject;
	public List<GameObject> helpObjectList;
	public GameObject TutorialGameObject;

	/// <summary>
	/// Index of the next help page to show; InitHelpObject and paging past the end reset it to 0.
	/// </summary>
	int _index;

	protected override WindowType GetWindowType()
	{
		return WindowType.actorInfo;
	}

	public override LobbyViewType GetLobbyViewType()
	{
		return LobbyViewType.ActorInfo;
	}

	/// <summary>
	/// Loads the inventory info, pre-caches the hero list and registers this window in
	/// AccessoryDataMgr's static field.
	/// </summary>
	protected override void InitWindow()
	{
		if (null != inventoryInfoUI)
		{
			inventoryInfoUI.InitData();
		}

		actorListUI.PreCache();

        AccessoryDataMgr.heroinfowindow = this;
	}
	protected override IEnumerator OnProcess_Open()
	{
		SetModeEnable(true);
		yield break;
	}

	void OnProcess_AddEvent()
	{
		UIMgr.eventOpenSubWindow += OnOpenSubWindow;
		UIMgr.eventClosedSubWindow += OnClosedSubWindow;

		ActorDataMgr.eventChangedHeroInfoMode += OnChangedHeroInfoMode;

		BattleTeamMgr.eventChangedBattleTeamMember += OnChangedBattleTeamMember;
	}

	void OnProcess_MinusEvent()
	{
		UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow -= OnClosedSubWindow;

		ActorDataMgr.eventChangedHeroInfoMode -= OnChangedHeroInfoMode;

		BattleTeamMgr.eventChangedBattleTeamMember -= OnChangedBattleTeamMember;
	}

	private void InitHelpObject()
	{
		if (null != helpObjectList && 0 < helpObjectList.Count)
		{
			foreach (GameObject helpObject in helpObjectList)
			{
				if (null == helpObject)
				{
					continue;
				}

				if (helpObject.activeSelf)
				{
					helpObject.SetActive(false);
				}
			}

			_index = 0;
		}
	}

	protected override IEnumerator OnProcess_Close()
	{
		SetModeEnable(false);
		yield break;
	}

	protected override void OnEscapeProcess()
	{
		// Escape is ignored while the hero view is loading.
		if (viewUI.IsASyncLoading())
		{
			Debug.Log("you cannot close me,wait now asyncloadng hero info .. ");
			return;
		}
		base.OnEscapeProcess();
	}

	private void OnChangedHeroInfoMode(HeroInfoType _info_type, bool _is_mode)
	{
		// Only these four types move the hero list; a true flag hides it and a false flag shows
		// it.
		switch (_info_type)
		{
		case HeroInfoType.Growup:
		case HeroInfoType.Promote:
		case HeroInfoType.WideActorList:
		case HeroInfoType.Transcend:
			OnChangedMode(_is_mode);
			break;
		}
	}

	void OnChangedMode(bool _is_mode)
	{
		if (null != actorListUI)
		{
			bool isActive = !_is_mode;
			UIMgr.SetActive(actorListUI.gameObject, isActive);

			// The list is rebuilt when shown again, so it reflects changes made in the panel that
			// was open.
			if (isActive)
			{
				actorListUI.Init();
			}
		}
	}
    /// <summary>
    /// Like the other open buttons, this returns while the view loads, then moves the panel to the
    /// last sibling so it draws above the others before opening.
    /// </summary>
    public void OnClickAccPromote()
    {
        if (viewUI.IsASyncLoading())
        {
            return;
        }

        if (null != accessoryPromotionWindow)
        {
            accessoryPromotionWindow.transform.SetAsLastSibling();
            accessoryPromotionWindow.OpenWindow();
        }
    }
    public void OnClickAccEnhance()
    {
        if (viewUI.IsASyncLoading())
        {
            return;
        }

        if (null != accessoryEnhanceWindow)
        {
            accessoryEnhanceWindow.transform.SetAsLastSibling();
            accessoryEnhanceWindow.OpenWindow();
        }
    }
	/// <summary>
	/// Any team change rebuilds the list; the team type is not used.
	/// </summary>
	void OnChangedBattleTeamMember(BattleTeamType _team_type)
	{
		if (null != actorListUI)
		{
			actorListUI.Init();
		}
	}

	public void OnClickActorGrowup()
	{
		if (viewUI.IsASyncLoading())
		{
			return;
		}

		if (null != growupWindow)
		{
			growupWindow.transform.SetAsLastSibling();
			growupWindow.OpenWindow();
		}
	}

	public void OnClickPromote()
	{
		if (viewUI.IsASyncLoading())
		{
			return;
		}

		if (null != promotionWindow)
		{
            promotionWindow.transform.SetAsLastSibling();
            promotionWindow.OpenWindow();
		}
	}

    public void OnClickTranscendence()
    {
        if (viewUI.IsASyncLoading())
        {
            return;
        }

        if (null != transcendenceWindow)
        {
            transcendenceWindow.transform.SetAsLastSibling();
            transcendenceWindow.OpenWindow();
        }
    }

	public void OnClickOption()
	{
		if (viewUI.IsASyncLoading())
		{
			return;
		}

		if (null != optionWinodw)
		{
			optionWinodw.transform.SetAsLastSibling();
			optionWinodw.OpenWindow();
		}
	}

	/// <summary>
	/// Closes every panel and both list modes.
	/// </summary>
	void CloseSubWindow()
	{
		if (null != optionWinodw)
		{
			optionWinodw.CloseWindow();
		}
		
		if (null != growupWindow)
		{
			growupWindow.CloseWindow();
		}
		
		if (null != promotionWindow)
		{
			promotionWindow.CloseWindow();
		}

		if (null != transcendenceWindow)
		{
			transcendenceWindow.CloseWindow();
		}

        if (null != accessoryPromotionWindow)
        {
            accessoryPromotionWindow.CloseWindow();
        }

        if (null != accessoryEnhanceWindow)
        {
            accessoryEnhanceWindow.CloseWindow();
        }

		if (null != actorListUI)
		{
			actorListUI.CloseWideAcotrList();
			actorListUI.OnCloseAcotrList();
		}
	}

    void OnOpenSubWindow(SubWindowType _sub_win)
    {
        if (_sub_win == SubWindowType.assessment)
        {
            // Opening the assessment sub-window hides the hero list.
            OnChangedMode(true);
        }
    }

	/// <summary>
	/// With three pages, clicks one to three show pages 0, 1 and 2, each hiding the one before. A
	/// fourth click, with _index at 3, hides page 2, resets the index and hides triggerObject. A
	/// null page stops the advance.
	/// </summary>
	public void OnClickNext()
	{
		if (null != helpObjectList && 0 < helpObjectList.Count)
		{
			if (_index <= helpObjectList.Count - 1)
			{
				if (null != helpObjectList[_index])
				{
					if (_index > 0)
					{
						helpObjectList[_index - 1].SetActive(false);
					}
					helpObjectList[_index].SetActive(true);
					_index++;
				}
			}
			else if (_index > helpObjectList.Count - 1)
			{
				helpObjectList[_index - 1].SetActive(false);
				_index = 0;
				triggerObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Opening hooks the events and shows the hero list (which selects a hero); closing unhooks them
	/// and closes every panel.
	/// </summary>
	void SetModeEnable(bool _enable)
	{
		if (_enable)
		{
			OnProcess_AddEvent();
			InitHelpObject();

			if (null != actorListUI)
			{
				UIMgr.SetActive(actorListUI.gameObject, true);
				actorListUI.Init();
			}
		}
		else
		{
			OnProcess_MinusEvent();
			CloseSubWindow();
		}
	}

	void OnClosedSubWindow(SubWindowType _sub_win)
	{
		// Closing the assessment sub-window shows the hero list again.
		if (_sub_win == SubWindowType.assessment)
		{
			OnChangedMode(false);
		}
	}
}
