using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class FirstClearRewardWindow : SubWindow
{
	public RuneSetData	ruenSetData;
	public RewardItem	rewardItem;
	public Image		priceIcon;
	public LocalizeString	priceText;
	public LocalizeString	descText;
	public Color		nameColor;

	public SpriteList	rewardListPrefab;

	private	GameObject	_nomalObj;
	private	bool		_isRuneReward;

	protected override SubWindowType	GetWindowType()	{	return	SubWindowType.firstClear;	}

	/// <summary>
	/// Caches the node two levels above rewardItem once, so the hierarchy must keep that nesting.
	/// </summary>
	protected override void	InitWindow()
	{
		if(null != descText)
			descText.SetLocaleKey("ui_battlereward_firstclear_desc");

		if(null == _nomalObj
		   && null != rewardItem)
			_nomalObj = this.rewardItem.transform.parent.parent.gameObject;
	}

	protected override IEnumerator OnProcess_Open()
	{
		this.Init();

		// Both handlers are static events and are removed again in OnProcess_Close.
		UIMgr.eventClosedSubWindow	+=	this.OnClosedSubWindow;
		TouchSlotUI.eventClick		+=	this.OnClickSlot;

		yield	return	null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		UIMgr.eventClosedSubWindow	-=	this.OnClosedSubWindow;
		TouchSlotUI.eventClick		-=	this.OnClickSlot;

		yield	return	null;
	}

	protected override void	OnEscapeProcess()
	{
	}

	private void	OnClosedSubWindow(SubWindowType _type)
	{
	}

	private string GetLocalKey(GDE_RewardType _type)
	{
		switch(_type)
		{
		case GDE_RewardType.Gold:		return "ui_gold";
		// Gem uses the key "ui_jam" as written.
		case GDE_RewardType.Gem:		return "ui_jam";
		case GDE_RewardType.Stamina:	return "ui_reward_stamina";
		}

		// Any other reward type returns an empty key.
		return string.Empty;
	}

	private	void	Close()
	{
		// The node is hidden only when rewardItem exists, because _nomalObj is only set from
		// rewardItem.
		if(null != rewardItem)
		{
			this.rewardItem.Clear();
			UIMgr.SetActive(_nomalObj, false);
		}

		if(null != this.priceIcon)
			UIMgr.SetActive(this.priceIcon.gameObject, false);

		if(null != ruenSetData)
			UIMgr.SetActive(ruenSetData.gameObject, false);
	}
}
