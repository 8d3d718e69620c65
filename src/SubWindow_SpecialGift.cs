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


		yield break;
	}
	//-------------------------------------------------------------------------------
	protected override IEnumerator OnProcess_Close()
	{
		yield break;
	}
}
