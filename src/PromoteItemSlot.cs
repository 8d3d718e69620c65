/*
 * Tracks one rune slot in a promotion. SetItemDataConsume stores the rune data and sets the count
 * to zero, and IsActivatedSlot is true while data is held. Clear removes the sprite, the data and
 * the count.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 진급 창에서 #번 슬롯에 있는 아이템들
/// </summary>
public class PromoteItemSlot : MonoBehaviour {
	public Image img_item;
	public Text txt_itemCount;

	public GDS_ClientDefine.GDS_Rune rune_script;

	RuneData rune_data;

	public void SetItemDataConsume(RuneData itemData)
	{
		rune_data = itemData;
		if (rune_data == null)
		{
			SetCount(0);
		}
		else
		{
			SetCount(0);
		}
	}

	public bool IsActivatedSlot()
	{
		if( rune_data == null)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// 슬롯 클리어
	/// </summary>
	public void Clear()
	{
		img_item.sprite = null;
		rune_data = null;
		SetCount( 0);
	}
    /// <summary>
    /// 슬롯에 따른 카운트 숫자 설정
    /// </summary>
    /// <param name="count">숫자</param>
    void SetCount(int count)
    {
        if (null != txt_itemCount)
        {
            txt_itemCount.text = Helper_Account.ConvertGoodsNumber(count);
            // Rich text is enabled only when the formatted count contains the word color.
            if (txt_itemCount.text.Contains("color"))
            {
                txt_itemCount.supportRichText = true;
            }
            else
            {
                txt_itemCount.supportRichText = false;
            }
        }
    }
}
