using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionSupplySelect : MonoBehaviour
{
	public List<ExpeditionSupplyListItemUI> supplyList;


	/// <summary>
	/// Subscribes while enabled and unsubscribes in OnDisable, so a hidden list never gets
	/// selection events.
	/// </summary>
	void OnEnable()
	{
		BattleHandle_Expedition.eventSelectedSupply	+=	this.UpdateSelectedSupply;
	}

	void OnDisable()
	{
		BattleHandle_Expedition.eventSelectedSupply	-=	this.UpdateSelectedSupply;
	}

	private void	UpdateSelectedSupply(int _selected_supply_id)
	{
		// Marks only the item whose ID matches; an empty item has ID 0 and matches a selection of
		// 0.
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
