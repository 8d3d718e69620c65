/*
 * Plays the navigation animation for a selected scenario icon by enabling the animator of entry
 * scenarioId − 1, so scenario ids act as 1-based positions in scenarioNaviList.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScenarioNaviGroup : MonoBehaviour
{
	public List<ScenarioNaviUI> scenarioNaviList;
	bool _isLastClearScenario = false;

	private void OnEnable()
	{
		AdventureDataMgr.eventSelectedScenarioIcon += this.OnSelectedIcon;
	}

	private void OnDisable()
	{
		AdventureDataMgr.eventSelectedScenarioIcon -= this.OnSelectedIcon;
	}

	private void OnSelectedIcon(ScenarioIcon _icon_ui)
	{
		if(null != _icon_ui)
		{
			int scenarioId = _icon_ui.iconData.scenarioID;
			// Ids of 0 or less, or above the list count, are ignored; e.g. with 5 entries, id 5
			// uses entry 4 and id 6 does nothing.
			if(null != scenarioNaviList && 0 < scenarioNaviList.Count && scenarioNaviList.Count >= scenarioId && 0 < scenarioId)
			{
				if(_isLastClearScenario)
				{
					_isLastClearScenario = false;
					return;
				}
				scenarioNaviList[scenarioId-1].EnableAnimator();
			}
		}
	}

}
