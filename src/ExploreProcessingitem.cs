/*
 * Fills one row of the in-progress exploration list and keeps its remaining time, progress gauge
 * and success chance current until the exploration ends. Init takes the exploration, looks up its
 * sheet data, and fills the description, rewards, hero slots and reward button. It then starts the
 * timer coroutine if the exploration is not yet finished and the row is active. Whenever a mission
 * starts while the row is enabled, every coroutine on the row is stopped and Init reruns with the
 * stored exploration.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoDefine;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AccessoryEquipType = ProtoDefine.GameProtocol.AccessoryEquipType;
using AccessoryType = ProtoDefine.GameProtocol.AccessoryType;
using DefExplore = ProtoDefine.GameProtocol.DefExplore;
using DefExploreSeqList = ProtoDefine.GameProtocol.DefExploreSeqList;

public partial class ExploreProcessingitem : MonoBehaviour
{
	public Text timeText;
	public Text _textMainDesc;
	public Text _TextRewardExp;

	public Image gageImage;
	public Image mapBGImage;
	public SpriteList scenarioBGPrefabs;
	public UIAssetIcon actorImage;

	public RewardItem _rewarditemslot;
	public RewardItem _rewardGolditemslot;
	public BtnExploreInfo _BtnExploreInfo;

	public List<ActorSlotUI> actorSlotList;

	private ProtoDefine.GameProtocol.DefExplore DefexploreInfo = null;
	private GDS_ClientDefine.GDS_Explore _gdsExplore;
	private int DefSeqIndex = -1;
	private long startTime;

	private int _tempMinute = -1;
	private bool _IsFinish;

	private GDE_RewardType _rewardType = GDE_RewardType.None;
	private System.Text.StringBuilder _mainStringBuilder;

	#region [ MonoBehaviour ]

	void OnEnable()
	{
		ExploreMissionMgr.eventStartExploreMission += ProcessRefresh;
	}

	void OnDisable()
	{
		ExploreMissionMgr.eventStartExploreMission -= ProcessRefresh;
	}

	#endregion

	void ProcessRefresh()
	{
		// Stopping first keeps a second timer from running alongside the one Init starts.
		this.StopAllCoroutines();

		Init(DefexploreInfo);
	}

	void RewardGold(int GoldValue)
	{
		if (null != _rewardGolditemslot)
		{
			_rewardGolditemslot.SetRewardImage(GDE_RewardType.Gold, GoldValue);
		}
	}

	void OnChangeTime(string _str)
	{
		if (null != timeText)
		{
			timeText.text = _str;
		}
	}

	void OnChangePercent(string _str)
	{
		if (null != _textMainDesc)
		{
			_textMainDesc.text = string.Empty;
			// _mainStringBuilder holds the localized name set in Init, so the chance is appended
			// after that name.
			_textMainDesc.text = string.Format("{0} <color=#F0862DFF>{1}</color>", _mainStringBuilder, _str);
		}
	}

	System.Collections.IEnumerator IE_FinshTime(long _startTime, int ExploreEndTime)
	{
		while (true)
		{
			long curTime = DateTime.UtcNow.Ticks;
			long gapTime = curTime - _startTime;

			TimeSpan totalDateSpan = new TimeSpan(gapTime);

			int resMinute = (int)totalDateSpan.TotalMinutes;
			// The text and gauge are rebuilt only when the whole-minute count changes, although
			// the loop wakes every 0.2 seconds.
			if (_tempMinute != resMinute)
			{
				_tempMinute = resMinute;

				// 종료조건 : 10분에 종료되어야 하는 탐험은 10분이 넘으면 실행하지 않음
				if (resMinute >= ExploreEndTime)
				{
					yield break;
				}
				else
				{
					string _hourStr = string.Empty;
					if(totalDateSpan.Hours > 0)
					{
						// The hour part appears only after at least one full hour has passed.
						_hourStr = string.Format("{0} : ", totalDateSpan.Hours);
					}
					
					string timeStr = string.Format(
						"{0}<color=#F0B600FF>{1}</color> : {2}",
						_hourStr,
						totalDateSpan.Minutes,
						totalDateSpan.Seconds
					);

					// Progress percent comes from elapsed minutes: e.g. 15 minutes of a 60-minute
					// exploration gives 25, so the gauge fills to 0.25.
					int perSeCond = (int)((totalDateSpan.TotalMinutes / ExploreEndTime) * 100f);
					
					if (null != gageImage)
					{
						gageImage.fillAmount = perSeCond * 0.01f;
					}

					string strFain = LocalizeMgr.GetLocalizeString("ui_explore_output_left", timeStr);
					OnChangeTime(strFain);

					int falseMax = 0;
					int successMax = 0;
					int actorCount = DefexploreInfo.actor_list.Count;
					int probability = Helper_Explore.CalculateProbabilityOfExplore(
						actorCount,
						DefexploreInfo,
						_gdsExplore,
						ref falseMax,
						ref successMax,
						false
					);

					// Shows the smaller of the two values the helper writes into falseMax and
					// successMax.
					string strHighPercent = string.Format(
							"{0}<color=#F0862DFF>%</color>",
							Mathf.Min(falseMax, successMax)
						);
					OnChangePercent(strHighPercent);
				}
			}

			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// 진행 중인 탐험 한 줄: 그림, 설명, 보상, 보낸 영웅들, 남은 시간과 성공 확률 (끝날 때까지 갱신).
	/// </summary>
	public void Init(DefExplore _explore)
	{
		DefexploreInfo = _explore;
		if (null == _explore)
			return;

		_gdsExplore = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Explore>(_explore.exploreId);
		// This is the position in the mission manager's list, or -1 if the exploration is not in
		// it, and it is passed to the reward button.
		DefSeqIndex = ExploreMissionMgr.Instance.exploreList.IndexOf(_explore);
		startTime = _explore.startTime;
		// Resetting to -1 makes the first coroutine pass always draw the row.
		_tempMinute = -1;
		_IsFinish = ExploreMissionMgr.IsFinishExplore(_explore);
		if (null == _gdsExplore)
			return;

		_mainStringBuilder = new StringBuilder(LocalizeMgr.GetLocalizeString(_gdsExplore.InName));
		if (null != _textMainDesc)
			_textMainDesc.text = _mainStringBuilder.ToString();
		if (null != _TextRewardExp)
			_TextRewardExp.text = _gdsExplore.RewardExp.ToString();
		if (null != actorImage)
			actorImage.LoadImage(_gdsExplore.ActorIconPath, true);
		if (null != mapBGImage && null != scenarioBGPrefabs)
			mapBGImage.sprite = scenarioBGPrefabs.GetSprite(_gdsExplore.MapIconPath);

		_rewardType = _gdsExplore.SuccessRewardType;
		if (null != _rewarditemslot)
		{
			_rewarditemslot.Clear();
			if (GDE_RewardType.None != _rewardType)
				Helper_Item.SetReward(_rewarditemslot, _rewardType, _gdsExplore.SuccessReward, _gdsExplore.SuccessRewardCount);
		}
		RewardGold(_gdsExplore.RewardGold);

		for (int i = 0; null != actorSlotList && i < actorSlotList.Count; ++i)
		{
			// Slots beyond the number of sent heroes, or whose hero is not found, are cleared and
			// hidden.
			ActorData actor = (i < _explore.actor_list.Count) ? ActorDataMgr.Instance.GetActorData(_explore.actor_list[i]) : null;
			actorSlotList[i].Clear();
			UIMgr.SetActive(actorSlotList[i].gameObject, null != actor);
			if (null != actor)
				actorSlotList[i].Init(actor, false, false, 0f);
		}

		if (null != _BtnExploreInfo)
			_BtnExploreInfo.InitDef(_explore.exploreId, DefSeqIndex, _IsFinish);

		// A finished exploration shows a full gauge and starts no timer.
		if (null != gageImage && _IsFinish)
			gageImage.fillAmount = 1f;

		// StartCoroutine needs the object to be active in the hierarchy, hence the extra check.
		if (false == _IsFinish && gameObject.activeInHierarchy)
			StartCoroutine(IE_FinshTime(startTime, _gdsExplore.ExploreTime));
	}
}
