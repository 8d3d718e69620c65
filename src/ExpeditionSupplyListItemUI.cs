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

	private GDS_ClientDefine.GDS_ExpeditionSupply	_curSupplyScript;
	private GrayUI	_grayUI;

	/// <summary>
	/// Reports 0 when no supply is loaded, so ID 0 means an empty item.
	/// </summary>
	public int	curSupplyID
	{
		get
		{	return	null != this._curSupplyScript ? this._curSupplyScript.ID : 0;	}
	}

	public void	SetSelectSupply(bool _is_on)
	{
		if(null != this.btnSelectImage)
			this.btnSelectImage.gameObject.SetActive(_is_on);
	}

	/// <summary>
	/// Blanks the texts, disables both buttons and drops the supply so that curSupplyID goes back
	/// to 0.
	/// </summary>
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

		this._curSupplyScript			= null;

	}
}
