using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class RouletteWindow : MainWindow
{
	#region private

	// 뽑기 무료 여부.
	private bool _isFree = false;
	// 뽑기 중.
	private bool _isRolling = false;

	// 무료뽑기 시작 날짜
	private System.DateTime _tomorrowDateTime;

	// 뽑기 진행 프로세스.
	private IEnumerator _process_rolling;

	// 선택된 뽑기 아이템 정보.
	private List<GDS_ClientDefine.GDS_GiftMachine> _rewardList = new List<GDS_ClientDefine.GDS_GiftMachine>();
	private TimeSpan remainTime = TimeSpan.Zero;
	#endregion

	#region public

	// 뽑기 중 상태.
	public bool IsRolling { get { return _isRolling; } }

	// 뽑기 구르는 시간.
	public float rollingTime = 1.5f;

	// 대기 시간.
	public float waitingTime = 3f;

	// 무료 뽑기 구입 버튼.
	public GameObject freeButton;

	//유료 뽑기 구입 버튼.
	public GameObject payButton;

	// f.12 무료 뽑기 까지 남은 시간 표시 오브젝트.
	public GameObject remainTimeObject;

	public Text roulette_Title;
	public Text roulette_Desc;
	public Text roulette_FreeCostTime;

	public Animator roulette_Ani;
	public CanvasGroup roulette_top;

	public List<RewardItem> rouletteRewardItemList;

	#endregion

	#region override

	protected override WindowType GetWindowType()
	{
		return WindowType.roulette;
	}

	protected override void InitWindow()
	{
	}

	protected override IEnumerator OnProcess_Open()
	{
		// 룰렛 애니 관련 이벤트
		RouletteDataMgr.eventRollingStart += PlayRouletteAni;
		RouletteDataMgr.eventRollingStop += StopRouletteAni;


		yield return OnProcess_OpenProcessEnd();
	}

	protected override IEnumerator OnProcess_Close()
	{
		// 룰렛 관련 이벤트 제거
		RouletteDataMgr.eventRollingStart -= PlayRouletteAni;
		RouletteDataMgr.eventRollingStop -= StopRouletteAni;

		yield return null;
	}

	/// <summary>
	/// Escape is ignored while a spin is running, so the window cannot close mid-spin.
	/// </summary>
	protected override void OnEscapeProcess()
	{
		// Rolling 중이 아니면.
		if (!_isRolling)
		{
			base.OnEscapeProcess();
		}
	}

	#endregion

	#region private method

	/// <summary>
	/// Waits for the free spin's time, then shows the wheel's rewards and the buttons.
	/// </summary>
	private IEnumerator OnProcess_OpenProcessEnd()
	{
		RouletteDataMgr.Instance.TryRouletteInfo();
		while (NetworkMgr.GetInstance().isRequestingStatus())
		{
			yield return null;
		}

		// 휠의 보상 아이템 정보.
		_rewardList = new List<GDS_ClientDefine.GDS_GiftMachine>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GiftMachineMgr>().DataList.Values);
		SetRouletteRewardInfo();

		SetFreeGiftText();
		SetButtonObject();
	}

	/// <summary>
	/// The spin is free once the next free time is reached; until then the time left is shown.
	/// </summary>
	private void SetFreeGiftText()
	{
		_tomorrowDateTime = DateTimeOffset.FromUnixTimeSeconds(RouletteDataMgr.Instance.nextFreeTime).UtcDateTime;
		remainTime = _tomorrowDateTime - DateTime.UtcNow;

		bool isFree = remainTime <= TimeSpan.Zero;
		if (_isFree != isFree)
		{
			_isFree = isFree;
			SetButtonObject();
		}

		if (!_isFree && null != roulette_FreeCostTime)
		{
			roulette_FreeCostTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)remainTime.TotalHours, remainTime.Minutes, remainTime.Seconds);
		}
	}

	/// <summary>
	/// The result popup shows the reward the wheel stopped on.
	/// </summary>
	private void SetData(GDE_RewardType _reward_type, int _reward_value, int _reward_count)
	{
		SubWindow_RouletteResult.data.SetData(_reward_type, _reward_value, _reward_count);
		UIMgr.OpenSubWindow(SubWindowType.rouletteResultPopup);
	}

	private SubWindow GetSubWindow(SubWindowType _type)
	{
		return UIMgr.Instance.GetSubWindow(_type);
	}

	// 무료 뽑기 버튼.
	public void OnClickFree()
	{
		if (!_isRolling)
		{
			RouletteDataMgr.Instance.TryRoulette(true);
		}
	}

	// 유료 뽑기 버튼.
	public void OnClickPay()
	{
		if (!_isRolling)
		{
			RouletteDataMgr.Instance.TryRoulette(false);
		}
	}

	private void SetRouletteRewardInfo()
	{
		if (null == _rewardList || _rewardList.Count == 0)
		{
			return;
		}
		// The reward list maps one to one onto the item slots, so nothing is drawn on a count
		// mismatch.
		if (_rewardList.Count != rouletteRewardItemList.Count)
		{
			return;
		}
		if (null != rouletteRewardItemList && rouletteRewardItemList.Count > 0)
		{
			for (int i = 0, cnt = _rewardList.Count; i < cnt; ++i)
			{
				if (null != rouletteRewardItemList[i] && null != _rewardList[i])
				{
					Helper_Item.SetReward(rouletteRewardItemList[i], _rewardList[i].RewardType, _rewardList[i].RewardValue, _rewardList[i].RewardCount, false);
				}
			}
		}
	}


	private void PlayRouletteAni()
	{
		// A new spin cancels any pending stop routine so an old result cannot end the new spin.
		if (null != _process_rolling)
		{
			StopCoroutine(_process_rolling);
			_process_rolling = null;
		}

		if (!_isRolling)
		{
			_isRolling = true;
			SetTopUI_Interactable(false);
		}
		// A free spin moves the next free time on.
		SetFreeGiftText();
		if (null != roulette_Ani)
		{
			// Result 0 means spinning; a stop index n is shown as n + 1.
			roulette_Ani.SetInteger("Result", 0);
			roulette_Ani.SetTrigger("PlayAni");
		}
	}

	private void StopRouletteAni(int _stop_index)
	{
		// Only the first stop event starts the stop routine; repeats during it are ignored.
		if (null == _process_rolling)
		{
			_process_rolling = OnProcess_RollingStop(_stop_index);
			StartCoroutine(_process_rolling);
		}
	}

	private void SetButtonObject()
	{
		if (null != remainTimeObject)
		{
			UIMgr.SetActive(remainTimeObject, !_isFree);
		}
		if (null != freeButton)
		{
			UIMgr.SetActive(freeButton, _isFree);
		}

		if (null != payButton)
		{
			UIMgr.SetActive(payButton, !_isFree);
		}
	}

	private IEnumerator OnProcess_RollingStop(int _stop_index)
	{
		// 정지할 아이템으로 변경.
		_rewardList = new List<GDS_ClientDefine.GDS_GiftMachine>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_GiftMachineMgr>().DataList.Values).FindAll(data => data.ID == _stop_index);

		if (null != roulette_Ani)
		{
			roulette_Ani.SetInteger("Result", _stop_index + 1);

			// 정지 애니매이션 시간만큼 대기.
			float _factor = 0.0f;
			// Unscaled time is used so the stop animation wait is not affected by time scale.
			while (_factor < rollingTime)
			{
				_factor += Time.unscaledDeltaTime;
				yield return null;
			}
		}

		SetRouletteRewardInfo();
		SetRouletteRewardInfoData();

		// 구매한 정보창이 열려 있다면.
		while (!GetSubWindow(SubWindowType.rouletteResultPopup).gameObject.activeSelf)
		{
			yield return null;
		}

		// 보상 받은 아이템 알림창 대기.
		while (GetSubWindow(SubWindowType.rouletteResultPopup).gameObject.activeSelf)
		{
			yield return null;
		}

		// 뽑기 중 상태 끝.
		_isRolling = false;

		// 구매한 로테이션 순서대로 묶어 둔 현항이 있는 애니매이션이므로.
		if (null != roulette_Ani)
		{
			// Reset to the spinning state so the next spin starts from the same place.
			roulette_Ani.SetInteger("Result", 0);
		}

		SetTopUI_Interactable(true);

		_process_rolling = null;

		yield return null;
	}


	void Update()
	{
		// The countdown text is refreshed every frame only while the free spin is not ready.
		if (!_isFree)
		{
			SetFreeGiftText();
		}
	}

	private void SetRouletteRewardInfoData()
	{
		if (null == _rewardList || _rewardList.Count == 0)
		{
			return;
		}
		if (null != rouletteRewardItemList && rouletteRewardItemList.Count > 0)
		{
			// This is the same list object, so the sort also reorders the stored rewards by type,
			// then by value.
			List<GDS_ClientDefine.GDS_GiftMachine> tmpGift = _rewardList;
			tmpGift.Sort(delegate (GDS_ClientDefine.GDS_GiftMachine left, GDS_ClientDefine.GDS_GiftMachine right)
			{
				var compareResult = left.RewardType.CompareTo(right.RewardType);
				if (compareResult == 0)
				{
					return left.RewardValue.CompareTo(right.RewardValue);
				}
				else
				{
					return compareResult;
				}
			});

			// Indexes item slots by the reward count, so there must be at least as many slots as
			// rewards.
			for (int i = tmpGift.Count, cnt = 0; cnt < i; ++cnt)
			{
				if (null != rouletteRewardItemList[cnt] && null != tmpGift[cnt])
				{
					SetData(tmpGift[cnt].RewardType, tmpGift[cnt].RewardValue, tmpGift[cnt].RewardCount);
				}
			}
		}
	}

	void SetTopUI_Interactable(bool _isActive)
	{
		if (null != roulette_top)
		{
			roulette_top.interactable = _isActive;
		}
	}
	#endregion
}
