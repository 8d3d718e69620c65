/*
 * Combines the price icon and count of the icon message box with an item picture. InitImgIcon
 * fills text and buttons, then sets the icon and count through the inherited SetIconInfo, then
 * sets the picture. The picture is a sprite passed in directly, or else a sprite loaded by name
 * from an asset bundle.
 */
using UnityEngine;
using UnityEngine.UI;

public struct MessageBoxInfo_ImgIcon
{
	public string title;
	public string desc;
	public int btnType;
	public string iconName;
	public int iconType;
	public int iconCount;
	public int bundleType;
	public Sprite imageSprite;

	public MessageBoxInfo_ImgIcon(string _title, string _desc, int _btnType, string _iconName, int _iconType, int _iconCount , int _bundleType) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
		iconName = _iconName;
		iconType = _iconType;
		iconCount = _iconCount;
		bundleType = _bundleType;
		imageSprite = null;
	}

	/// <summary>
	/// Sprite form: the name is empty and the bundle is 0, so no bundle lookup happens.
	/// </summary>
	public MessageBoxInfo_ImgIcon(string _title, string _desc, int _btnType,  Sprite _imgSprite, int _iconType, int _iconCount ) {
		title = _title;
		desc = _desc;
		btnType = _btnType;
		iconType = _iconType;
		iconCount = _iconCount;
		imageSprite = _imgSprite;
		iconName = string.Empty;
		bundleType = 0;
	}
}

public partial class MessageBox_ImgIcon : MessageBox_Icon
{
	public Image shopItemImage;
	public void InitImgIcon(ref MessageBoxInfo_ImgIcon _info, string _okbtn_local="", string _canclebtn_local="", string _thridbtn_local="") {
		// 기본 요소 
		InitText( _info.title, _info.desc, _info.btnType, _okbtn_local, _canclebtn_local, _thridbtn_local );

		// Icon 요소 
		SetIconInfo( _info.iconType, _info.iconCount );

		// Item Image요소 
		SetItemImage( _info.iconName , _info.bundleType, _info.imageSprite );
	}

	/// <summary>
	/// The given sprite, or else the named image of the bundle (AssetBundleType), on the shop item
	/// image.
	/// </summary>
	void SetItemImage( string _icon_name, int _bundle_type, Sprite _sprite ) {
		if( null == shopItemImage ) {
			return;
		}

		// A given sprite wins over the name; with neither a sprite nor a name, the image's sprite
		// is cleared.
		if( null == _sprite && false == string.IsNullOrEmpty( _icon_name ) ) {
			_sprite = AssetBundleManager.Load( AssetBundlePath.GetPath( (AssetBundleType)_bundle_type ) + "/" + _icon_name, typeof(Sprite) ).asset as Sprite;
		}
		shopItemImage.sprite = _sprite;
	}
}
