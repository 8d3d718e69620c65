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

	/// <summary>
	/// The boss map list must be filled before the scroll content is sized from its count.
	/// </summary>
	protected override IEnumerator OnProcess_Open() {
		InitEndlessTowerBosMap(); // * 5층과 10층 데이터

		if(null != scrollContent) {
			// One scroll item per boss map.
			scrollContent.TryListUpdate(_endlessTowerBossMapList.Count);
		}

		yield return null;
	}

	protected override IEnumerator OnProcess_Close() {

		yield return null;
	}

	private void OnUpdateItemSlot(int itemIdx, EndlessTowerDropInfoItem _instance) {
		// An empty list or an out-of-range index leaves the slot unchanged.
		if(null == _endlessTowerBossMapList || 0 >= _endlessTowerBossMapList.Count) { return; }

		if(itemIdx >= 0 && itemIdx < _endlessTowerBossMapList.Count) {
			_instance.init(_endlessTowerBossMapList[itemIdx], ((itemIdx + 1) * 5)); // * _endlessTowerBossMapList.Count는 2이므로, 5또는 10층 출력
		}
	}
}
