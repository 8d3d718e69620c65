/*
 * Displays one supply row from its sheet entry and drives its select and upgrade buttons. Init
 * loads the entry by ID and fills the row, or clears it when no entry exists. The select button
 * writes this row's ID into the expedition handle, and the upgrade button asks the handle to show
 * the upgrade prompt. Calling UpdateUpgradeButtonState again recomputes the button from current
 * gold and items.
 */
using UnityEngine;
using UnityEngine.UI;


public class ExpeditionSupplyListItemUI : MonoBehaviour
{
	public Image		supplyImage;
	public Text			nameText;
	public Text			levelText;
	public Text			abilityDescText;
	public Text			costCountText;
	public UnityEngine.UI.Button btnSelect;
	public UnityEngine.UI.Image btnSelectImage;
	public UnityEngine.UI.Button btnUpgrade;
	public GameObject	upgradeDisabObj;
	public SpriteList	prefabSupplyList;

	/// <summary>
	/// Sheet entry for the supply shown; null while the row is cleared.
	/// </summary>
	private GDS_ClientDefine.GDS_ExpeditionSupply	_curSupplyScript;
	private GrayUI	_grayUI;

	public int	curSupplyID
	{
		// 0 stands for no supply, and it is what an empty row reports to the selection highlight.
		get
		{	return	null != this._curSupplyScript ? this._curSupplyScript.ID : 0;	}
	}

	void	Awake()
	{
		// Listeners are added in Awake rather than Init, so repeated Init calls do not stack them.
		if(null != this.btnSelect)
			this.btnSelect.onClick.AddListener(this.OnClickSelect);
		if(null != this.btnUpgrade)
			this.btnUpgrade.onClick.AddListener(this.OnClickUpgrade);
	}

	/// <summary>
	/// 이 보급을 강화할지 묻는다.
	/// </summary>
	void	OnClickUpgrade()
	{
		((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).ShowMsgBox_SupplyUpgrade(this.curSupplyID);
	}

	/// <summary>
	/// 이 보급을 원정에 가져갈 보급으로 고른다.
	/// </summary>
	void	OnClickSelect()
	{
		((BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition)).selectedSupplyID	= this.curSupplyID;
	}

	public void	SetSelectSupply(bool _is_on)
	{
		if(null != this.btnSelectImage)
			this.btnSelectImage.gameObject.SetActive(_is_on);
	}

	public void	Clear()
	{
		if(null != this.supplyImage)
			this.supplyImage.gameObject.SetActive(false);

		if(null != this.nameText)
			this.nameText.text	= string.Empty;

		if(null != this.levelText)
			this.levelText.text	= string.Empty;

		if(null != this.abilityDescText)
			this.abilityDescText.text	= string.Empty;

		if(null != this.costCountText)
			this.costCountText.text	= string.Empty;

		if(null != this.btnSelect)
			this.btnSelect.interactable	= false;

		if(null != this.btnUpgrade)
			this.btnUpgrade.interactable	= false;

		// Nulling the entry makes curSupplyID 0 and makes the upgrade check fail.
		this._curSupplyScript			= null;

	}

	/// <summary>
	/// 보급 한 줄: 그림, 이름, 단계, 강화 비용.
	/// </summary>
	public void	Init(int _supply_id)
	{
		this._curSupplyScript	= GameDataSheetManager.GetData<GDS_ClientDefine.GDS_ExpeditionSupply>(_supply_id);
		// An ID with no sheet entry clears the row instead of leaving the old data on screen.
		if(null == this._curSupplyScript)
		{
			this.Clear();
			return;
		}

		if(null != this.supplyImage)
		{
			this.supplyImage.gameObject.SetActive(true);
			if(null != this.prefabSupplyList)
				this.supplyImage.sprite	= this.prefabSupplyList.GetSprite(this._curSupplyScript.SupplyType.ToString());
		}

		if(null != this.nameText)
			this.nameText.text	= LocalizeMgr.GetLocalizeString(this._curSupplyScript.InName);

		if(null != this.levelText)
			this.levelText.text	= string.Format("Lv.{0}", this._curSupplyScript.SupplyLevel);

		if(null != this.costCountText)
			this.costCountText.text	= this._curSupplyScript.UpgradeGold.ToString();

		if(null != this.btnSelect)
			this.btnSelect.interactable	= true;

		this.UpdateUpgradeButtonState();
	}

	/// <summary>
	/// 최고 단계가 아니고 골드와 재료가 있으면 강화할 수 있다.
	/// </summary>
	public void	UpdateUpgradeButtonState()
	{
		BattleHandle_Expedition	handle	= (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
		// All four conditions must hold: an entry exists, its level is below the maximum, gold
		// covers UpgradeGold, and the held count of UpgradeMaterialID covers UpgradeMaterialCount.
		bool	is_able	= null != this._curSupplyScript
			&& false == handle.IsSupply_MaxLevel(this._curSupplyScript.SupplyType, this._curSupplyScript.SupplyLevel)
			&& this._curSupplyScript.UpgradeGold <= CurrencyMgr.Instance.GetCurrency(GDE_PriceType.Gold)
			&& this._curSupplyScript.UpgradeMaterialCount <= ItemInfoMgr.Instance.GetItemCount(this._curSupplyScript.UpgradeMaterialID);

		if(null != this.btnUpgrade)
			this.btnUpgrade.interactable	= is_able;

		// The disabled overlay shows exactly when the button is not interactable.
		if(null != this.upgradeDisabObj)
			this.upgradeDisabObj.SetActive(false == is_able);
	}
}
