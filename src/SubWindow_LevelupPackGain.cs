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
	/// Shows the first shop entry for the pack reward; a missing reward, container or entry ends
	/// without drawing.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		ItemDurationData itemData = ShopMgr.Get().GetSpecialPackRewardData();
		
		if( itemData == null )
		{
			yield break;
		}
		
		GDS_Shop shopData = null;

		{
			GDS_ShopBuild			shopBuild		= LocalDataMgr.GetBuild< GDS_ShopBuild >();
			GDS_ShopContainer		shopContainer	= shopBuild.GetShopContainer( itemData.itemID );
			if( shopContainer == null ) {
	            Debug.LogError( "[경고] 상점 컨테이너 찾을 수 없음\n"
                              + "- Require[type , id] = [" + itemData.itemType +" , " + itemData.itemID + "]" );
	 			yield break ;
			}
	
			// At most one entry is read; an empty container leaves shopData null.
			int		i_max	= System.Math.Min( 1 , shopContainer.list.Count );
			for ( int i = 0; i < i_max ; ++i ) {
			
				// 상품에서 출력할 아이템 쿼리.
				shopData = shopContainer.list[ i ] as GDS_Shop;
				if( shopData == null ) {
					// 디비 이상!
					Debug.LogError( "[경고] 서버 / 클라이언트간에 상점 데이터 잘못 되어 있음\n" );
					yield break ;
				}
			}
		}
		
		// The texture is queued and loads into the image later.
		string texturePath = TrustLib.StringUtil.Cat( "Shop/", shopData.Image );
		TextureCache.Get().AddTextureToQueue( texturePath , ItemImage );
		
		Desc.SetDBKey( shopData.Desc );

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
