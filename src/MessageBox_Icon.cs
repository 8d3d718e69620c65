/*
 * Extends the basic message box with a price icon and a count: Init fills title, text and buttons
 * through InitText, then SetIconInfo picks the icon sprite from the sprite list by index and
 * writes the formatted count.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public struct MessageBoxInfo_Icon
{
	public string title;
	public string desc;
	public int btnType;
	public int iconType;
	public int iconCount;

	public MessageBoxInfo_Icon(string _title, string _desc, int _btnType, int _iconType, int _iconCount ) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
		iconType = _iconType;
		iconCount = _iconCount;
	}
}

/// <summary>
/// Market_Default에 아이콘 타입을 추가한 
/// </summary>
public class MessageBox_Icon : MessageBoxUI
{
	public Image imgIcon;
	public SpriteList prefabsPriceList;
	public Text textIcon;
	
	public void Init(ref MessageBoxInfo_Icon _info, string _okbtn_local="", string _canclebtn_local="", string _thridbtn_local="" ) {
		// 기본 요소 
		InitText( _info.title, _info.desc, _info.btnType, _okbtn_local, _canclebtn_local, _thridbtn_local );
		// Icon 요소 
		SetIconInfo( _info.iconType, _info.iconCount );
	}
	
	protected void SetIconInfo( int _Type, int _count ) {
		// Each half is skipped on its own when its UI reference is missing, so a prefab may lack
		// the icon or the count text.
		if( null != imgIcon && null != prefabsPriceList ) {
			imgIcon.sprite = prefabsPriceList.GetSprite((int)_Type);
		}
		if( null != textIcon ) {
			// The write is skipped only when the label already shows the plain digits of the
			// count; text produced by the formatter below is compared against those plain digits.
			if( false == string.Equals( textIcon.text, _count.ToString() ) ) {
				textIcon.text = Helper_Account.ConvertGoodsNumber( _count );
                // Rich text is enabled only when the formatted count contains the word color, so
                // plain numbers are drawn without markup parsing.
                if (textIcon.text.Contains("color"))
                {
                    textIcon.supportRichText = true;
                }
                else
                {
                    textIcon.supportRichText = false;
                }
			}
		}
	}
}
