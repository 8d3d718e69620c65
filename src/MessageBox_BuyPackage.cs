using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// messageboxdefaultм—җ itemBox 
/// </summary>
public partial class MessageBox_BuyPackage : MessageBox_Default
{

	//PackageType에 따른 GameObject를 받아서 처리
	public GameObject type1;
	public GameObject type2;

	//PackageType1
	private Image shopItemImage1;
	//PackageType2
	private Image shopItemImage2;
	//oackagetype1
	private Text desc1;
	//packageType2
	private Text desc2;

	/// <summary>
	/// Child Image and Text are looked up once per type object and then cached. The lookup is
	/// skipped once either field is set, so later calls reuse the components found first.
	/// </summary>
	public void init(ref MessageBoxInfo_BuyPackage _info, string _okbtn_local="", string _canclebtn_local="",string _thridbtn_local="" ) {
		if( null == shopItemImage1 && null == desc1 && null != type1 ) {
			shopItemImage1 = type1.GetComponentInChildren<Image>();
			desc1 = type1.GetComponentInChildren<Text>();
		}
		if( null == shopItemImage2 && null == desc2 && null != type2 ) {
			shopItemImage2 = type2.GetComponentInChildren<Image>();
			desc2 = type2.GetComponentInChildren<Text>();
		}
	


		// 기본 요소 
		InitText( _info.title, null, _info.btnType, _okbtn_local, _canclebtn_local, _thridbtn_local );
		// Icon 요소 
		SetType( _info.longType, _info.iconName , _info.bundleType , _info.desc);




	}

	/// <summary>
	/// The long type shows the second layout; its icon and text take the package's.
	/// </summary>
	void SetType(bool _long_type, string _icon_name, int _bundle_type, string _desc)
	{
		UIMgr.SetActive(type1, !_long_type);
		UIMgr.SetActive(type2, _long_type);

		Image shopItemImage = _long_type ? shopItemImage2 : shopItemImage1;
		Text desc = _long_type ? desc2 : desc1;

		if (null != shopItemImage)
		{
			UIAssetIcon icon = shopItemImage.GetComponent<UIAssetIcon>();
			if (null != icon)
			{
				icon.iconType = UIAssetIcon.GetBundleToIconType((AssetBundleType)_bundle_type);
				icon.LoadImage(_icon_name);
			}
		}

		if (null != desc)
		{
			desc.text = _desc;
		}
	}
}
