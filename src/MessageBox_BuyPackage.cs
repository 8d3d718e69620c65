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
}
