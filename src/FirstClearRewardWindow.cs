/*
 * Presents the first-clear reward of the map ID held in AdventureDataMgr. Opening hides both
 * display forms before showing the one that fits the reward type. While open, a touch on any slot
 * clears that stored ID, notifies the scenario handle and closes the window.
 */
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

	protected override void	InitWindow()
	{
		if(null != descText)
			descText.SetLocaleKey("ui_battlereward_firstclear_desc");

		// Caches the grandparent of rewardItem once; that object is what gets shown or hidden for
		// slot rewards.
		if(null == _nomalObj
		   && null != rewardItem)
			_nomalObj = this.rewardItem.transform.parent.parent.gameObject;
	}

	protected override IEnumerator OnProcess_Open()
	{
		this.Init();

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

	/// <summary>
	/// An empty key marks a reward type that is shown through the reward slot instead.
	/// </summary>
	private string GetLocalKey(GDE_RewardType _type)
	{
		switch(_type)
		{
		case GDE_RewardType.Gold:		return "ui_gold";
		case GDE_RewardType.Gem:		return "ui_jam";
		case GDE_RewardType.Stamina:	return "ui_reward_stamina";
		}

		return string.Empty;
	}

	private	void	Close()
	{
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

	/// <summary>
	/// 처음 깬 맵의 첫 클리어 보상: 골드/보석/스태미나는 가격 표시로, 그 밖에는 보상 슬롯으로 보인다.
	/// </summary>
	private void Init()
	{
		Close();

		GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(AdventureDataMgr.Instance.firstClearMapID);
		// An unknown map leaves everything hidden, as Close left it.
		if(null == map)
			return;

		string key = GetLocalKey(map.FirstClearRewardType);
		_isRuneReward = (GDE_RewardType.Rune == map.FirstClearRewardType);
		if(false == string.IsNullOrEmpty(key))
		{
			if(null != priceIcon)
				UIMgr.SetActive(priceIcon.gameObject, true);
			if(null != priceText)
				priceText.SetLocaleKey(key);
			if(null != priceText && null != priceText.localizeTarget)
				priceText.localizeTarget.text += " x" + map.FirstClearRewardCount.ToString();
		}
		else if(null != rewardItem)
		{
			UIMgr.SetActive(_nomalObj, true);
			Helper_Item.SetReward(rewardItem, map.FirstClearRewardType, map.FirstClearRewardID, map.FirstClearRewardCount);
		}
	}

	/// <summary>
	/// 보상을 누르면 받은 것으로 하고 닫는다.
	/// </summary>
	private void OnClickSlot(TouchSlotUI _slot, UnityEngine.EventSystems.PointerEventData _event_data)
	{
		// The click event is static and fires for any touched slot, not only rewardItem.
		AdventureDataMgr.Instance.firstClearMapID = 0;
		BattleHandle_Scenario handle = BattleHandle.GetBattleHandler(GDE_MapType.Scenario) as BattleHandle_Scenario;
		if(null != handle)
			handle.SetEventCloseFirstClear();

		CloseWindow();
	}
}
