/*
 * Only highlights the row matching the selected supply ID while enabled. It does not fill rows, so
 * their IDs come from each row's own Init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionSupplySelectUI : MonoBehaviour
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
	/// Same matching as ExpeditionSupplySelect: an empty row with ID 0 matches only a selection of
	/// 0.
	/// </summary>
	private void	UpdateSelectedSupply(int _selected_supply_id)
	{
		for(int i = this.supplyList.Count, j = 0; j < i; ++j)
		{
			ExpeditionSupplyListItemUI	supply_list_item_ui	= this.supplyList[j];

			if(null != supply_list_item_ui)
			{
				bool	is_selected	= _selected_supply_id == supply_list_item_ui.curSupplyID;

				supply_list_item_ui.SetSelectSupply(is_selected);
			}
		}
	}
}
