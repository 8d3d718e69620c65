/*
 * Shows a message box with an item picture taken from a named asset bundle sprite or from a reward
 * descriptor. Each constructor of the info struct fills one source and leaves the other empty.
 * InitImg picks the path by whether iconName is empty: a name loads a sprite onto shopItemImage.
 * Otherwise the image is hidden and the reward item shows the reward type and value.
 */
using UnityEngine;
using UnityEngine.UI;

public struct MessageBoxInfo_Img
{
	public string title;
	public string desc;
	public int btnType;
	public string iconName;
	public int bundleType;
	public GDE_RewardType rewardType;
    public int value;
	/// <summary>
	/// Sprite form: rewardType is None and value is 0, so the reward fields carry nothing.
	/// </summary>
	public MessageBoxInfo_Img(string _title, string _desc, int _btnType, string _iconName, int _bundleType ) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
		iconName = _iconName;
		bundleType = _bundleType;
		rewardType = GDE_RewardType.None;
        value = 0;
	}

	/// <summary>
	/// Reward form: iconName is empty, which is what sends InitImg to the reward path.
	/// </summary>
	public MessageBoxInfo_Img(string _title, string _desc, int _btnType, GDE_RewardType _reward_type, int _value ) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
		iconName = string.Empty;
		bundleType = 0;
		rewardType = _reward_type;
		value = _value;
	}
}

/// <summary>
/// Market_Default에 아이콘 타입을 추가한 
/// </summary>
public partial class MessageBox_Img : MessageBox_Icon
{
	public Image shopItemImage;
	public SpriteList prefabsRewardList;
	public SpriteList prefabsItemList;

	public RewardItem rewardItem;
	
	public void InitImg(ref MessageBoxInfo_Img _info, string _okbtn_local="", string _canclebtn_local="", string _thridbtn_local="" ) {
		// 기본 요소 
		InitText( _info.title, _info.desc, _info.btnType, _okbtn_local, _canclebtn_local, _thridbtn_local );
		// Icon 요소
		if( false == string.IsNullOrEmpty( _info.iconName ) ) {
			SetItemImage( _info.iconName , _info.bundleType );
		} else {
			SetItemImage( _info );
		}
	}

	/// <summary>
	/// The named image of the bundle (AssetBundleType) on the shop item image.
	/// </summary>
	public void SetItemImage( string _icon_name, int _bundle_type ) {
		if( null != shopItemImage ) {
			// The image is shown again first, since the reward path may have hidden it.
			shopItemImage.gameObject.SetActive(true);
			// The sprite path is the bundle's folder path, a slash, then the icon name.
			shopItemImage.sprite = AssetBundleManager.Load( AssetBundlePath.GetPath( (AssetBundleType)_bundle_type ) + "/" + _icon_name, typeof(Sprite) ).asset as Sprite;
		}
	}

	public void SetItemImage( MessageBoxInfo_Img _info) {
		// RewardItem을 같이 사용할때는 shopItemImage를 끄자
		if( null != shopItemImage && shopItemImage.gameObject.activeSelf ) {
			shopItemImage.gameObject.SetActive(false);
		}
        Helper_Item.SetReward( rewardItem , _info.rewardType, _info.value);
	}
}
