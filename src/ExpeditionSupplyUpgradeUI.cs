using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ExpeditionSupplyUpgradeUI : MonoBehaviour
{
	public System.Collections.Generic.List<ExpeditionSupplyListItemUI> supplyList;


	/// <summary>
	/// Skips null entries in the list.
	/// </summary>
	public void	UpdateUpgradeButtonState()
	{
		if(null != this.supplyList)
		{
			for(int i = this.supplyList.Count, j = 0; j < i; ++j)
			{
				if(null != this.supplyList[j])
					this.supplyList[j].UpdateUpgradeButtonState();
			}
		}
	}

	/// <summary>
	/// Hears the upgrades while shown (the window inits the rows once, when first opened).
	/// </summary>
	void OnEnable()
	{
		BattleHandle_Expedition.eventSupplyUpgrade	+=	this.UpdateSupplyUpgrade;
	}

	/// <summary>
	/// Only unsubscribes; the matching subscription is in OnEnable.
	/// </summary>
	void OnDisable()
	{
		BattleHandle_Expedition.eventSupplyUpgrade	-=	this.UpdateSupplyUpgrade;
	}

	/// <summary>
	/// Swaps in the upgraded supply for each item that held the old ID, then refreshes the upgrade
	/// buttons for every item.
	/// </summary>
	private void	UpdateSupplyUpgrade(int _before_supply_id, int _new_supply_id)
	{
		for(int i = this.supplyList.Count, j = 0; j < i; ++j)
		{
			ExpeditionSupplyListItemUI	supply_list_item_ui	= this.supplyList[j];

			if(null != supply_list_item_ui	&& _before_supply_id == supply_list_item_ui.curSupplyID)
				supply_list_item_ui.Init(_new_supply_id);
		}

		this.UpdateUpgradeButtonState();
	}

	/// <summary>
	/// 보급 종류마다 가진 단계를 보인다. 강화되면 그 줄만 다시 보인다.
	/// </summary>
	public void	Init()
	{
		BattleHandle_Expedition	handle	= (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
		for(int i = this.supplyList.Count, j = 0; j < i; ++j)
		{
			GDS_ClientDefine.GDS_ExpeditionSupply	supply	= handle.GetSupply((GDE_SupplyType)j);
			if(null != this.supplyList[j])
			{
				if(null != supply)
					this.supplyList[j].Init(supply.ID);
				else
					this.supplyList[j].Clear();
			}
		}

		this.UpdateUpgradeButtonState();
	}
}
