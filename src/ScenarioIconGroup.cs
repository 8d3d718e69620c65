/*
 * Lays out the scenario icons for the current difficulty, greys the map backgrounds beyond the
 * unlocked part and scrolls to the last scenario played. Init and every eventChangedDiff run the
 * same three steps: InitDefaultIconGroup fills the icons and sets _lastIndex,
 * InitDefaultMapBGGroup greys backgrounds from that index, and AlignScrollIcon scrolls through the
 * HorizontalScrolling_SelectedIcon on the same object. A click deselects every icon before
 * selecting the clicked one.
 */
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
	/// <summary>
	/// It is -1 before any layout, and again after a layout in which no scenario is unlocked.
	/// </summary>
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
			// Turning every icon off first leaves only the clicked one selected; selecting it also
			// opens the map list through ScenarioIcon.
			OffIconList();
			_icon.SetSelectIcon_OnOff(true);
		}
	}

	public void Init()
	{
		InitIconGroup();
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
			// Each background covers three scenarios, and every background after the one holding
			// _lastIndex turns grey. E.g. _lastIndex 4 gives total 5, offCount 2 and matIndex 1,
			// so backgrounds 0 and 1 stay normal; with -1, matIndex is 0 and only background 0
			// stays normal.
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
		// Returns -1 when no icon holds that scenario id.
		return iconList.FindIndex(
		 delegate(ScenarioIcon iconUI)
		 {
			return (null != iconUI && iconUI.iconData.scenarioID == _scenario_id);
		});
	}

	void OnChangedDiff(GDE_DifficultyType _diff_type)
	{
		InitIconGroup();
	}

	/// <summary>
	/// 지금 난이도의 시나리오를 아이콘 순서대로 놓는다. 열린 마지막 아이콘이 _lastIndex, 선택 아이콘이 된다.
	/// </summary>
	void InitDefaultIconGroup()
	{
		AdventureDataMgr mgr = AdventureDataMgr.Instance;
		List<GDS_ClientDefine.GDS_Scenario> scenarioList = mgr.GetScenarioList(mgr.curDiffType);
		List<GDS_ClientDefine.GDS_Scenario> hellList = mgr.GetScenarioList(GDE_DifficultyType.Hell);

		// The hell list is read whatever difficulty is shown; its cleared entries are collected in
		// list order, and the id of the last one is passed to every icon.
		_clearHellScenarioList.Clear();
		for(int i = 0, count = hellList.Count; i < count; ++i)
		{
			if(mgr.IsClearScenario(hellList[i]))
				_clearHellScenarioList.Add(hellList[i]);
		}
		int oldLastHellID = (0 < _clearHellScenarioList.Count) ? _clearHellScenarioList[_clearHellScenarioList.Count - 1].ID : -1;

		_lastIndex = -1;
		// Icons beyond the scenario count are hidden; _lastIndex ends at the highest unlocked
		// position, even if some earlier ones are locked.
		for(int i = 0, count = iconList.Count; i < count; ++i)
		{
			if(null == iconList[i])
				continue;

			bool isScenario = i < scenarioList.Count;
			UIMgr.SetActive(iconList[i].gameObject, isScenario);
			if(false == isScenario)
				continue;

			GDS_ClientDefine.GDS_Scenario scenario = scenarioList[i];
			bool isUnlock = mgr.IsUnlockScenario(scenario);
			if(isUnlock)
				_lastIndex = i;

			// Pairs icon i with the hell scenario at the same position, so the flag relies on the
			// hell list being ordered like the shown difficulty's list.
			bool isClearHell = (i < hellList.Count) && _clearHellScenarioList.Contains(hellList[i]);
			iconList[i].Init(scenario.ID, isUnlock, false, isClearHell, oldLastHellID);
		}

		GDS_ClientDefine.GDS_Scenario bellasia = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario>(BELLASIA_START_SCENARIO_ID);
		UIMgr.SetActive(lockBellasia, null != bellasia && false == mgr.IsUnlockScenario(bellasia));
	}

	/// <summary>
	/// 마지막으로 연 시나리오 아이콘으로 스크롤한다.
	/// </summary>
	void AlignScrollIcon()
	{
		int index = GetScenarioIndex(DataStorage.Battle.LoadLastPlayScenarioID());
		// Falls back to the last unlocked icon when the saved scenario is not among this
		// difficulty's icons; nothing scrolls if both are missing.
		if(index < 0)
			index = _lastIndex;

		if(0 <= index && index < iconList.Count && null != _scrollIcon)
			_scrollIcon.SetScrollMove(iconList[index].rectTransform);
	}
}
