using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GDS_ClientDefine;

public class SubWindow_LevelupPackGain : SubWindow
{
	public Image			ItemImage	= null;
	public LocalizeString	Desc		= null;
	
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.levelupPackGain;
	}
	
	protected override void InitWindow()
	{
	}
	
	/// <summary>
	/// Shows the shop goods whose lasting reward was given last; a missing reward or goods ends
	/// without drawing.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		ItemDurationData itemData = ShopMgr.Instance.GetSpecialPackRewardData();
		
		if( itemData == null )
		{
			yield break;
		}
		
		// 상품에서 출력할 아이템 쿼리.
		GDS_Shop shopData = GameDataSheetManager.GetData<GDS_Shop>( itemData.itemID );
		if( shopData == null ) {
			// 디비 이상!
			Debug.LogError( "[경고] 서버 / 클라이언트간에 상점 데이터 잘못 되어 있음\n"
                          + "- Require[type , id] = [" + itemData.itemDurationType +" , " + itemData.itemID + "]" );
			yield break ;
		}
		
		UIAssetIcon icon = ( null != ItemImage ) ? ItemImage.GetComponent<UIAssetIcon>() : null;
		if( null != icon ) {
			icon.iconType = UIAssetIcon.IconType.Shop;
			icon.LoadImage( shopData.Icon );
		}
		
		Desc.SetLocaleKey( shopData.InName + "_desc" );

		yield return null;
	}
	
	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}
	
	protected override void OnEscapeProcess()
	{
	}

}
