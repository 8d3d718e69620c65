/*
 * A sub window that offers a rune from a reward. On init, it matches the rune rows in the static
 * RuneEquipData list to held runes and shows the first with its gold sell price. It shows the
 * quick equip button when the quick equip panel finds a hero for that rune. Keeping the rune
 * (AddItem) or selling it (SellItem) both clear RuneEquipData and close the window, and the close
 * sets IsShow false until the next init.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class RuneRewardEquip : SubWindow
{
	public static bool IsShow = true;
	public static bool IsNotRecommandRune = false;

	public RuneRewardEquip_GetItem runeEquipGetItem;
	public RuneRewardEquip_QuickEquip runeEquipQuick;
	public RuneSetUI runSetUI;
	public GameObject Button_Quick;

	public GameObject Button_Group;

	#region 판매
	[System.Serializable]
	public struct RuneSellInfo
	{
		public Image priceTypeImage;
		public Text priceText;
		public SpriteList priceTypePrefab;
	}

	public RuneSellInfo runeSellInfo;
	#endregion

	public static List<GDS_ClientDefine.GDS_Rune> RuneEquipData = new List<GDS_ClientDefine.GDS_Rune>();
	private int _rewardCount = 0;
	private GameObject _addObj;
	private GameObject _sellObj;
	private List<RuneData> _runeDataInfo;
	private RuneData _runeDataEquip;

	protected override void InitWindow()
	{
		_rewardCount = 0;
		IsShow = true;
		SetRuneData();
	}

	protected override IEnumerator OnProcess_Open()
	{
		Button_Group.SetActive(false);
		// Only the first open after the flag is set waits one second; the flag is cleared
		// afterwards, so later opens show the buttons at once.
		if (RewardWindow.firstRuneView)
		{
			yield return new WaitForSeconds(1f);
			RewardWindow.firstRuneView = false;
		}
		Button_Group.SetActive(true);
		ButtonClickEvent.eventButtonClick += OnButtonClick;
		yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		if (null != runeEquipGetItem)
		{
			runeEquipGetItem.Close();
		}

		if (null != runeEquipQuick)
		{
			runeEquipQuick.Close();
		}
		ButtonClickEvent.eventButtonClick -= OnButtonClick;

		// 닫기 프로세스 종료를 알린다.
		yield return OnProcess_CloseProcessEnd();
	}

	protected override void OnEscapeProcess()
	{
		// While IsNotRecommandRune is set, escape does nothing. Otherwise it closes the quick
		// equip panel if that is open, or else keeps the rune and closes the window.
		if(IsNotRecommandRune == true)
			return;
		
		if (null != runeEquipQuick && runeEquipQuick.gameObject.activeSelf)
		{
			runeEquipQuick.Close();
		}
		else
		{
			AddItem();
		}
	}

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.rewardRuneEquip;
	}

	private void SetRuneData()
	{
		if (null != RuneEquipData)
		{
			SetRuneDataInfo(RuneEquipData);
			// The button is hidden first, so it shows only when the quick equip check finds a
			// hero; IsNotRecommandRune skips that check.
			Button_Quick.SetActive(false);
			if (!IsNotRecommandRune && runeEquipQuick.Process(_rewardCount))
			{
				Button_Quick.SetActive(true);
			}
		}
	}

	private void OnButtonClick(GameObject obj)
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}

		// Click events arrive from every button; only clicks on this window's add and sell objects
		// act, and only while it is active.
		if (obj == _addObj)
		{
			AddItem();
		}
		else if (obj == _sellObj)
		{
			SellItem();
		}

		IEnumerator _process = ButtonClickEvent.OnProcess_Delay();
		if (null != _process && gameObject.activeInHierarchy)
		{
			StartCoroutine(_process);
		}
	}

	public void OnClick_Quickitem()
	{
		runeEquipGetItem.Close();
		runeEquipQuick.Open();
	}

	private IEnumerator OnProcess_AddItem()
	{
		float _factor = 0.0f;
		while (_factor < 3f)
		{
			_factor += Time.unscaledDeltaTime;
			yield return null;
		}
		if (Helper_BattleStage.RepeatBattle_SellRune() && _runeDataEquip.runeScript.RuneGrade <= 4)
		{
			SellItem();
		}
		else
		{
			AddItem();
		}
	}

	/// <summary>
	/// The rune the window offers.
	/// </summary>
	public RuneData runeDataEquip { get { return _runeDataEquip; } }

	/// <summary>
	/// The held runes the reward gave (newest of each rune id), the first one shown with its sell
	/// price.
	/// </summary>
	private void SetRuneDataInfo(List<GDS_ClientDefine.GDS_Rune> _rune_list)
	{
		_runeDataInfo = new List<RuneData>();
		for (int i = 0; i < _rune_list.Count; ++i)
		{
			if (null == _rune_list[i])
				continue;

			RuneData newest = null;
			foreach (RuneData rune in RuneDataMgr.Instance.runeDatas)
			{
				// For each rune row, this takes the held rune with that id and the highest serial
				// not already picked, so two rows with one id pick two different runes. For
				// example, held serials 10 and 12 give 12 to the first row and 10 to the second.
				if (rune.runeID == _rune_list[i].ID && !_runeDataInfo.Contains(rune) && (null == newest || newest.runeSerialID < rune.runeSerialID))
					newest = rune;
			}
			if (null != newest)
				_runeDataInfo.Add(newest);
		}

		// The quick equip check reads this count and needs exactly 1.
		_rewardCount = _runeDataInfo.Count;
		_runeDataEquip = (0 < _runeDataInfo.Count) ? _runeDataInfo[0] : null;

		if (null != runSetUI)
			runSetUI.Init(_runeDataEquip, false);

		if (null != _runeDataEquip)
		{
			if (null != runeSellInfo.priceText)
				runeSellInfo.priceText.text = Helper_Account.ConvertGoodsNumber(_runeDataEquip.runeScript.SellPrice);
			if (null != runeSellInfo.priceTypeImage && null != runeSellInfo.priceTypePrefab)
				runeSellInfo.priceTypeImage.sprite = runeSellInfo.priceTypePrefab.GetSprite((int)GDE_PriceType.Gold);
		}
	}

	/// <summary>
	/// Keeps the rune (it is held already) and closes.
	/// </summary>
	public void AddItem()
	{
		// The rune is already held, so keeping it only clears the shared list.
		RuneEquipData.Clear();
		CloseWindow();
	}

	/// <summary>
	/// Sells the rune instead of keeping it.
	/// </summary>
	public void SellItem()
	{
		// If no rune was found, nothing is sold, but the list is still cleared and the window
		// closes.
		if (null != _runeDataEquip)
			RuneDataMgr.Instance.TrySellRune(new List<RuneData>() { _runeDataEquip });
		RuneEquipData.Clear();
		CloseWindow();
	}

	/// <summary>
	/// The close has ended; the reward that opened this window goes on.
	/// </summary>
	private IEnumerator OnProcess_CloseProcessEnd()
	{
		IsShow = false;
		yield return null;
	}
}
