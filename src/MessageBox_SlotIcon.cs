/*
 * Adds a price icon and a plain count to the slot message box; Init sets only these, so the text
 * and slot are filled through the inherited slot initializers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Market_Default에 아이콘 타입을 추가한 
/// </summary>
public class MessageBox_SlotIcon : MessageBox_Slot
{
	public Image imgIcon;
	public SpriteList prefabsPriceList;
	public Text textIcon;

	public void Init(ref MessageBoxInfo_Icon _info ) {
		// Icon 요소 
		SetIconInfo( _info.iconType, _info.iconCount );
	}
	
	private void SetIconInfo( int _Type, int _count ) {
		if( null != imgIcon && null != prefabsPriceList ) {
			imgIcon.sprite = prefabsPriceList.GetSprite((int)_Type);
		}
		if( null != textIcon ) {
			if( false == string.Equals( textIcon.text, _count.ToString() ) ) {
				textIcon.text = _count.ToString();
			}
		}
	}
}
