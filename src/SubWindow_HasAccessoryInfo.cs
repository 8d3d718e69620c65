/*
 * Shows the accessory held in the static accessoryData, which must be set before the window opens,
 * and sets one label from the accessory's type: enhance or promote. While open it follows the
 * accessory manager's events. A sale, entering sell mode, turning on the enchant or promote hero
 * mode, or clearing the selection closes it, and a new selection redraws it the same way opening
 * does.
 */
using System.Collections;
using UnityEngine;

public class SubWindow_HasAccessoryInfo : SubWindow
{
	public AccessorySetUI	accessorySetUI		= null;

	public LocalizeString	_changelocalize		= null;

	public static AccessoryData accessoryData { get; set; }

	/// <summary>
	/// Set from the shown accessory on open and on each new selection; ChangeLocalize reads it.
	/// </summary>
	private HasAccessoryType	accessoryType	= HasAccessoryType.End;

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.actorHasAccessoryInfo;
	}
	protected override void InitWindow()
	{
	}

	/// <summary>
	/// Subscribes to manager events on every open; OnProcess_Close removes them.
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{

		if (null != accessorySetUI)
		{
			accessorySetUI.Init(accessoryData, 0, false);
		}

		// The type is worked out before ChangeLocalize runs, because that method only reads this
		// field.
		accessoryType = Helper_Accessory.SetHasAccessoryType(accessoryData);

		ChangeLocalize();

		AccessoryDataMgr.eventChangedSelectAccessoryData	+= OnChangedSelectAccessoryData;
		AccessoryDataMgr.eventSellAccessory					+= OnSellAccessory;
		AccessoryDataMgr.eventChangedSellMode				+= OnChangedSellMode;
		ActorDataMgr.eventChangedHeroInfoMode				+= OnChangedHeroInfoMode;
		yield return null;
	}
	protected override IEnumerator OnProcess_Close()
	{
		AccessoryDataMgr.eventChangedSelectAccessoryData	-= OnChangedSelectAccessoryData;
		AccessoryDataMgr.eventSellAccessory					-= OnSellAccessory;
		AccessoryDataMgr.eventChangedSellMode				-= OnChangedSellMode;
		ActorDataMgr.eventChangedHeroInfoMode				-= OnChangedHeroInfoMode;
		yield return null;
	}

	//-------------------------------------------------------------------------------------------------------
	// Accessory.
	//-------------------------------------------------------------------------------------------------------
	void OnSellAccessory( int _rune_set_id )
	{
		CloseWindow();
	}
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
		// Other hero info modes leave the popup open.
		switch( _info_type )
		{
		case HeroInfoType.AccessoryEnchant:
		case HeroInfoType.AccessoryPromote:
			{
				// 강화,상급,변경 버튼 눌렀을 때 팝업 닫기
				if( _is_mode )
				{
					CloseWindow();
				}
			}
			break;
		}
	}
	//-------------------------------------------------------------------------------------------------------
	void OnChangedSelectAccessoryData( AccessoryData _accessory_data )
	{
		// A null selection means nothing is chosen any more, so the popup closes instead of
		// drawing.
		if( _accessory_data == null )
		{
			CloseWindow();
		}
		else
		{
			if( null != accessorySetUI )
			{
				accessorySetUI.Init( _accessory_data, 0, false );
			}

			accessoryType = Helper_Accessory.SetHasAccessoryType( _accessory_data );

			ChangeLocalize();
		}
	}

	/// <summary>
	/// Types other than enhance and promote keep whatever key the label already had, so moving to
	/// another type leaves the previous text in place.
	/// </summary>
	private void ChangeLocalize()
	{
		switch( accessoryType )
		{
			case HasAccessoryType.EnhanceType:
				_changelocalize.SetLocaleKey("ui_rune_btn_enchant");
				break;
			case HasAccessoryType.PromoteType:
				_changelocalize.SetLocaleKey("ui_guild_promote");
				break;
			default:
				break;
		}
	}
}
