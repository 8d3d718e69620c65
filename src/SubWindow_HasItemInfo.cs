using UnityEngine;
using System.Collections;


/// <summary>
/// Popup for one owned rune; the static runeData must be set before OnClickRuneOptionChange, which
/// passes it on as is.
/// </summary>
public class SubWindow_HasItemInfo : SubWindow
{
	public RuneSetUI		runeSetUI	= null;

	// 보유 룬 선택 팝업.
	// :프로퍼티 세팅 해야함.
	public static RuneData	runeData { get; set; }

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.actorHasItemInfo;
	}
	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Shows runeData and closes on a sale, on sell mode, on the hero info modes or when the
	/// selection is dropped; the handlers are removed on close.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		if( null != runeSetUI )
		{
			runeSetUI.Init( runeData, false );
		}

		RuneDataMgr.eventChangedSelectRuneData	+= OnChangedSelectRuneData;
		RuneDataMgr.eventSellRune				+= OnSellRune;
		RuneDataMgr.eventChangedSellMode		+= OnChangedSellMode;
		ActorDataMgr.eventChangedHeroInfoMode	+= OnChangedHeroInfoMode;
		yield return null;
	}
	protected override IEnumerator OnProcess_Close()
	{
		RuneDataMgr.eventChangedSelectRuneData	-= OnChangedSelectRuneData;
		RuneDataMgr.eventSellRune				-= OnSellRune;
		RuneDataMgr.eventChangedSellMode		-= OnChangedSellMode;
		ActorDataMgr.eventChangedHeroInfoMode	-= OnChangedHeroInfoMode;
		yield return null;
	}
	
	// 영웅 정보 / 강화.변경.상급. 버튼 눌렀을 때.

	//-------------------------------------------------------------------------------------------------------
	// Rune Option.
	//-------------------------------------------------------------------------------------------------------
	public void OnClickRuneOptionChange()
	{
		Helper_Rune.OpenSubWindowRuneOptionChange( runeData );
	}

	//-------------------------------------------------------------------------------------------------------
	// Rune Enhance: the enhance window works on the rune set for it before it opens.
	//-------------------------------------------------------------------------------------------------------
	public void OnClickRuneEnhance()
	{
		RuneDataMgr.Instance.SetEnhanceRuneData( runeData );
		UIMgr.OpenSubWindow( SubWindowType.runeEnhance );
	}

	//-------------------------------------------------------------------------------------------------------
	void OnSellRune( int _rune_set_id )
	{
		CloseWindow();
	}
	//-------------------------------------------------------------------------------------------------------
	void OnChangedSellMode( bool _is_sell_mode )
	{
		// 판매 모드 진입시 팝업닫기.
		if( _is_sell_mode )
		{
			CloseWindow();
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void OnChangedHeroInfoMode( HeroInfoType _info_type, bool _is_mode )
	{
		switch( _info_type )
		{
			case HeroInfoType.Summary:
				{
				// 강화,변경,상급 버튼 눌렀을 때 팝업 닫기
					if( _is_mode )
					{
						CloseWindow();
					}
				}
			break;
		}
	}

	//-------------------------------------------------------------------------------------------------------
	void OnChangedSelectRuneData( RuneData _rune_data )
	{
		if( _rune_data == null )
		{
			CloseWindow();
		}
		else
		{
			if( null != runeSetUI )
			{
				runeSetUI.Init( _rune_data, false );
			}
		}
	}
}
