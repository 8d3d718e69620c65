/*
 * Popup listing the beginner attendance rewards. It reads every row of the attendance sheet, sorts
 * the rows by ID and hands row i to gift item i. Items past the row count are hidden, and rows
 * past the item count are not shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 특별 보상 팝업
/// </summary>
public class SubWindow_SpecialGift : SubWindow
{
	public SpecialGiftListItem[] giftItemArray;

	//-------------------------------------------------------------------------------
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.specialGift;
	}

	//-------------------------------------------------------------------------------
	protected override void InitWindow()
	{

	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Open()
	{
		// 초심자 출석 보상 : 시트 순서대로 한 칸씩
		List<GDS_ClientDefine.GDS_Beginner_Check_Attendance> scripts = new List<GDS_ClientDefine.GDS_Beginner_Check_Attendance>(GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Beginner_Check_AttendanceMgr>().DataList.Values);
		// Sorting makes items follow ID order whatever order DataList.Values yields. Rows with IDs
		// 3, 1, 2 go to items 0, 1, 2 as 1, 2, 3.
		scripts.Sort((GDS_ClientDefine.GDS_Beginner_Check_Attendance _left, GDS_ClientDefine.GDS_Beginner_Check_Attendance _right) => _left.ID.CompareTo(_right.ID));

		for (int i = 0; null != giftItemArray && i < giftItemArray.Length; ++i)
		{
			// With 7 rows and 10 items, items 0 to 6 are shown and filled and items 7 to 9 are
			// hidden. A null array skips the loop.
			UIMgr.SetActive(giftItemArray[i].gameObject, i < scripts.Count);
			if (i < scripts.Count)
				giftItemArray[i].Init(scripts[i]);
		}


		yield break;
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
		yield break;
	}
}
