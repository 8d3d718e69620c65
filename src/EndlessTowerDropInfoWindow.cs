/*
 * Sub-window of the tower screen that lists the first-clear rewards of boss floors 5 and 10 for
 * the current difficulty. On each open it hooks the scroll content's item callback and rebuilds
 * the map list from the data sheets. It then asks the scroll for as many rows as maps were found,
 * and OnUpdateItemSlot fills each row by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public partial class EndlessTowerDropInfoWindow : SubWindow {

	public ScrollContent_EndlessTowerDropInfoItem scrollContent;

	List<GDS_ClientDefine.GDS_Map> _endlessTowerBossMapList = new List<GDS_ClientDefine.GDS_Map>(); // 5층과 10층

	protected override SubWindowType GetWindowType() {
		return SubWindowType.endlessTowerDropInfo;
	}

	protected override WindowType GetParentType() {
		return WindowType.endlessTower;
	}

	protected override void InitWindow() {

	}

	protected override IEnumerator OnProcess_Open() {
		InitEndlessTowerBosMap(); // * 5층과 10층 데이터

		if(null != scrollContent) {
			scrollContent.TryListUpdate(_endlessTowerBossMapList.Count);
		}

		yield return null;
	}

	protected override IEnumerator OnProcess_Close() {

		yield return null;
	}

	/// <summary>
	/// 지금 난이도의 5층과 10층 보스 맵.
	/// </summary>
	private void InitEndlessTowerBosMap() {
		if(null != scrollContent) {
			// Assigned rather than added, so repeated opens replace the callback instead of
			// stacking it.
			scrollContent.eventItemUpdate = OnUpdateItemSlot;
		}

		// Cleared on every open so the list follows whatever difficulty is selected at that
		// moment.
		_endlessTowerBossMapList.Clear();
		int[] floors = { 5, 10 };
		for(int i = 0; i < floors.Length; ++i) {
			GDS_ClientDefine.GDS_EndlessTower tower = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_EndlessTower>(floors[i]);
			GDS_ClientDefine.GDS_Map map = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Map>(EndlessTowerDataMgr.GetMapID(tower, EndlessTowerDataMgr.Instance.curDiffType));
			// Floors whose map is not found are left out, so the list can hold fewer than two
			// entries.
			if(null != map) {
				_endlessTowerBossMapList.Add(map);
			}
		}
	}

	private void OnUpdateItemSlot(int itemIdx, EndlessTowerDropInfoItem _instance) {
		// With no maps the rows are left untouched.
		if(null == _endlessTowerBossMapList || 0 >= _endlessTowerBossMapList.Count) { return; }

		if(itemIdx >= 0 && itemIdx < _endlessTowerBossMapList.Count) {
			_instance.init(_endlessTowerBossMapList[itemIdx], ((itemIdx + 1) * 5)); // * _endlessTowerBossMapList.Count는 2이므로, 5또는 10층 출력
		}
	}
}
