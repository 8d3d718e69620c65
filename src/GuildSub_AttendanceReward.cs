/*
 * Lists the guild attendance reward steps. Awake hooks the scroll list's item callback once. Each
 * time the window is enabled, Init copies every sheet row, orders the rows and asks the list for
 * that many rows. The callback then fills row i from the same ordered list.
 */
using UnityEngine;
using System.Collections.Generic;
using GDS_ClientDefine;

public class GuildSub_AttendanceReward : GuildSubWindow {

	// =================
	// 
	public ScrollContent_GuildAttendanceRewardListItem		scrollContent;

	// =================
	// Mono
	void Awake () {
		if(null != scrollContent) {
			scrollContent.eventItemUpdate = OnScrollUpdateListItem;
		}
	}

	/// <summary>
	/// The attendance steps of the sheet, fewest members first.
	/// </summary>
	protected override void Init() {
		_attendRewardList = new List<GDS_Check_Attendance_Guild>(
			GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Check_Attendance_GuildMgr>().DataList.Values);
		_attendRewardList.Sort((x, y) => x.Member.CompareTo(y.Member));

		if(null != scrollContent) {
			scrollContent.TryListUpdate(_attendRewardList.Count);
		}
	}

	// =================
	// custom
	void OnScrollUpdateListItem(int _item_index, GuildAttendanceRewardListItem _instance) {
		// Indexes outside the copied list leave the row unfilled.
		if(0 <= _item_index && _item_index < _attendRewardList.Count) {
			_instance.Init(_attendRewardList[_item_index]);
		}
	}

	List<GDS_Check_Attendance_Guild>		_attendRewardList;
}
