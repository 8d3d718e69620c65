/*
 * Fills one row per supply type from the expedition handle and highlights the row whose ID matches
 * the selected supply. While the component is enabled, the highlight is redone each time
 * eventSelectedSupply fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionSupplySelect : MonoBehaviour
{
	public List<ExpeditionSupplyListItemUI> supplyList;


	void OnEnable()
	{
		BattleHandle_Expedition.eventSelectedSupply	+=	this.UpdateSelectedSupply;
	}

	void OnDisable()
	{
		BattleHandle_Expedition.eventSelectedSupply	-=	this.UpdateSelectedSupply;
	}

	/// <summary>
	/// 보급 종류마다 가진 단계를 보이고 고른 보급을 표시한다.
	/// </summary>
	public void	Init()
	{
		BattleHandle_Expedition	handle	= (BattleHandle_Expedition)BattleHandle.GetBattleHandler(GDE_MapType.Expedition);
		for(int i = this.supplyList.Count, j = 0; j < i; ++j)
		{
			// Row j shows supply type j, so the list order must follow the GDE_SupplyType values.
			GDS_ClientDefine.GDS_ExpeditionSupply	supply	= handle.GetSupply((GDE_SupplyType)j);
			if(null != this.supplyList[j])
			{
				if(null != supply)
					this.supplyList[j].Init(supply.ID);
				else
					this.supplyList[j].Clear();
			}
		}

		this.UpdateSelectedSupply(handle.selectedSupplyID);
	}

	private void	UpdateSelectedSupply(int _selected_supply_id)
	{
		for(int i = this.supplyList.Count, j = 0; j < i; ++j)
		{
			ExpeditionSupplyListItemUI	supply_list_item_ui	= this.supplyList[j];

			if(null != supply_list_item_ui)
			{
				// Cleared rows report ID 0, so they are highlighted only when the selected ID is
				// 0.
				bool	is_selected	= _selected_supply_id == supply_list_item_ui.curSupplyID;

				supply_list_item_ui.SetSelectSupply(is_selected);
			}
		}
	}
}
