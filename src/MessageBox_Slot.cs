using UnityEngine;
using UnityEngine.UI;

public struct MessageBoxInfo_Actor
{
	public string title;
	public string desc;
	public int btnType;
	public ActorData actorData;

	/// <summary>
	/// Each info struct carries title, text, button type and one payload, and is passed by ref to
	/// the matching Init method.
	/// </summary>
	public MessageBoxInfo_Actor(string _title, string _desc, int _btnType, ActorData _actorData ) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
		actorData = _actorData;
	}	
}
public struct MessageBoxInfo_Rune
{
	public string title;
	public string desc;
	public int btnType;
	public RuneData runeData;
	public MessageBoxInfo_Rune(string _title, string _desc, int _btnType, RuneData _runeData ) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
		runeData = _runeData;
	}	
}
public struct MessageBoxInfo_Accessory
{
	public string title;
	public string desc;
	public int btnType;
	public AccessoryData accessoryData;
	public MessageBoxInfo_Accessory(string _title, string _desc, int _btnType, AccessoryData _accessoryData ) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
		accessoryData = _accessoryData;
	}	
}
public struct MessageBoxInfo_Item
{
	public string title;
	public string desc;
	public int btnType;
	public int itemID;
	public MessageBoxInfo_Item(string _title, string _desc, int _btnType, int _item_id) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
		itemID = _item_id;
	}	
}


/// <summary>
/// 메세지박스 Item slot - Actor RewardItem 쓰는것 과 다르게 
/// 조합에 보여질  itemslot[actor] 을 보여줘야함 
/// </summary>
public class MessageBox_Slot : MessageBoxUI
{
	/// <summary>
	/// One reward slot is shared by all four Init methods. Each call overwrites what the previous
	/// one displayed, and Clear resets it.
	/// </summary>
	public RewardItem rewardItem;
	/// <summary>
	/// Actor rewardItem의 정보만 수정할수있는 method that has the information about actorData. 
	/// </summary>
	public void InitActorSlot(ref MessageBoxInfo_Actor _info, string _okbtn_local="", string _canclebtn_local="", string _thridbtn_local="" ) {
		// 기본 요소 
		InitText( _info.title, _info.desc, _info.btnType, _okbtn_local, _canclebtn_local, _thridbtn_local );
		// rewardItem만 단독으로 보여줘야함 
		if( null != rewardItem ) {
			// When rewardItem is not assigned, each Init shows only the text.
			rewardItem.SetRewardActor( _info.actorData );
		} 
	}	

	/// <summary>
	/// Rune rewardItem의 정보만 수정할수있는 method that has the information about runeData 
	/// </summary>
	public void InitRuneSlot(ref MessageBoxInfo_Rune _info, string _okbtn_local="", string _canclebtn_local="", string _thridbtn_local="" ) {
		// 기본 요소 
		InitText( _info.title, _info.desc, _info.btnType, _okbtn_local, _canclebtn_local, _thridbtn_local );
		// rewardItem만 단독으로 보여줘야함 
		if( null != rewardItem ) {
			rewardItem.SetRewardRune( _info.runeData );
		} 
	}	
		
	/// <summary>
	/// Accessory rewardItem의 정보만 수정할수있는 method that has the information about accessoryData. 
	/// </summary>
	public void InitAccessorySlot(ref MessageBoxInfo_Accessory _info, string _okbtn_local="", string _canclebtn_local="", string _thridbtn_local="" ) {
		// 기본 요소 
		InitText( _info.title, _info.desc, _info.btnType, _okbtn_local, _canclebtn_local, _thridbtn_local );
		// rewardItem만 단독으로 보여줘야함 
		if( null != rewardItem ) {
			rewardItem.SetRewardAccessory( _info.accessoryData );
		} 
	}

	/// <summary>
	/// Item rewardItem의 정보만 수정할수있는 method that has the information about itemID. 
	/// </summary>
	public void InitItemSlot(ref MessageBoxInfo_Item _info, string _okbtn_local="", string _canclebtn_local="", string _thridbtn_local="" ) {
		// 기본 요소 
		InitText( _info.title, _info.desc, _info.btnType, _okbtn_local, _canclebtn_local, _thridbtn_local );
		// rewardItem만 단독으로 보여줘야함 
		if( null != rewardItem ) {
			// Item slots show the item id with a count of 0 and the false flag as passed here.
			rewardItem.SetRewardItem( _info.itemID , 0 , false);
		}
	}

	/// <summary>
	/// MessageBox.cs에서 호출 
	/// </summary>
	public void Clear() {
		// Does nothing when no slot is assigned.
		if( null != rewardItem ) {
			rewardItem.Clear();
		}
	}
}
