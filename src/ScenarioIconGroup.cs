using UnityEngine;
using System.Collections.Generic;

public partial class ScenarioIconGroup : MonoBehaviour
{
	private const int BELLASIA_START_SCENARIO_ID = 216;

	public GameObject lockBellasia;
	public List<ScenarioIcon> iconList;
	public GrayUI[] mapBGArray;
	public List<ScenarioIcon> clearHellIconList;

	HorizontalScrolling_SelectedIcon _scrollIcon;
	private int _lastIndex = -1;
	private List<GDS_ClientDefine.GDS_Scenario> _clearHellScenarioList = new List<GDS_ClientDefine.GDS_Scenario>();
	
	void Awake()
	{
		_scrollIcon = GetComponent<HorizontalScrolling_SelectedIcon>();
	}

	void OnEnable()
	{
		AdventureDataMgr.eventChangedDiff += this.OnChangedDiff;
	}

	void OnDisable()
	{
		if(0 < _clearHellScenarioList.Count)
			_clearHellScenarioList.Clear();
		
		AdventureDataMgr.eventChangedDiff -= this.OnChangedDiff;
	}
	
	// Public
	public void OnClickIcon(ScenarioIcon _icon)
	{
		if(null != _icon)
		{
			// Every icon is deselected first, so at most one stays selected.
			OffIconList();
			_icon.SetSelectIcon_OnOff(true);
		}
	}

	// Private
	void InitIconGroup()
	{
		InitDefaultIconGroup();
		InitDefaultMapBGGroup(_lastIndex);
		AlignScrollIcon();
	}

	void OffIconList()
	{
		for(int i = 0, count = iconList.Count; i < count; ++i)
			iconList[i].SetSelectIcon_Off();
	}
	
	void InitDefaultMapBGGroup(int _last_index)
	{
		if(0 < mapBGArray.Length)
		{
			// Backgrounds cover three icons each. Example: last index 4 gives 5 icons, 2 groups
			// and matIndex 1, so backgrounds 0 and 1 stay in colour and the rest go grey.
			int totalCount = (_last_index+1);
			int deviveModePlus = (0 < totalCount%3) ? 1 : 0;
			int offCount = (int)(totalCount / 3) + deviveModePlus;
			int matIndex = ( 0 < offCount ? (offCount-1) : offCount );
			bool isOnMat = false;

			for(int i = 0, count = mapBGArray.Length; i < count; ++i)
			{
				isOnMat = (matIndex < i);
				mapBGArray[i].SetGrayMaterial(isOnMat);
			}
		}
	}

	private int GetScenarioIndex(int _scenario_id)
	{
		// Returns -1 when no icon has the ID.
		return iconList.FindIndex(
		 delegate(ScenarioIcon iconUI)
		 {
			return (null != iconUI && iconUI.iconData.scenarioID == _scenario_id);
		});
	}
}
