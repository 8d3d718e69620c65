/*
 * Carries a title, description and button type in a plain struct and hands them to the inherited
 * InitText, which fills the basic message box.
 */
using UnityEngine;



public struct MessageBoxInfo_Default
{
	public string title;
	public string desc;
	public int btnType;

	public MessageBoxInfo_Default(string _title, string _desc, int _btnType) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
	}
}

/// <summary>
/// 기본 U코어 
/// </summary>
public class MessageBox_Default : MessageBoxUI
{
	public void Init(ref MessageBoxInfo_Default _info, string _okbtn_local="", string _canclebtn_local="", string _thridbtn_local="" ) {
		InitText( _info.title, _info.desc, _info.btnType, _okbtn_local, _canclebtn_local, _thridbtn_local );
	}
}
