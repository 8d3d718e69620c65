/*
 * Displays one accessory in a slot: its icon, grade badge and enhancement text, plus a selection
 * highlight. The overloads fill the slot from table data alone, from table data with ability info,
 * or from an owned accessory. Only the last one stores the item that itemData returns and clears
 * the highlight. Unequip hides the parts and drops the stored item. Clicks are forwarded to a
 * single callback set through SetClickSlotEventFunc.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EquipAccSlotUI : MonoBehaviour
{
    public AccessoryImageUI accessoryImageUI;
	public ElementUI element;
    public ActorGradeUI gradeUI;
	public Text txt_enhance_Lv;

    /// <summary>
    /// Single listener; each SetClickSlotEventFunc call replaces the previous one.
    /// </summary>
    Action<EquipAccSlotUI> _notifyClickSlot;
	AccessoryData accessory_data;

    public Image SelectImage;

	public GDS_ClientDefine.GDS_Accessory itemGdsData;
	public AccessoryAbilityInfo runeAbilityInfo;

	/// <summary>
	/// Set only by the AccessoryData overload of EquipItem and cleared by Unequip; the other
	/// overloads leave it as it was.
	/// </summary>
	public AccessoryData itemData {
		get {
			return accessory_data;
		}
	}

	/// <summary>
	/// Updates grade and icon only. The enhancement text and stored item keep their previous state.
	/// </summary>
	public void EquipItem( GDS_ClientDefine.GDS_Accessory accessoryData, int _nLev = 0)
	{
		if (accessoryData == null)
			return;

		itemGdsData = accessoryData;

		SetGrade( accessoryData.AccGrade );
		SetAccessoryImage(accessoryData, _nLev);
	}

	/// <summary>
	/// _ability_info is read without a null check, so it must be given along with a script.
	/// </summary>
	public void EquipItem( GDS_ClientDefine.GDS_Accessory _accessory_script, AccessoryAbilityInfo _ability_info )
	{
		if( null == _accessory_script )
			return;

		itemGdsData = _accessory_script;
		runeAbilityInfo = _ability_info;

		SetEnhanceLevel( runeAbilityInfo.EnchantLevel );
		SetGrade( _accessory_script.AccGrade );
		SetAccessoryImage( _accessory_script, runeAbilityInfo.EnchantLevel );
	}

	public void EquipItem( AccessoryData accessoryData )
	{
		// Items without a table script are ignored entirely, leaving the slot as it was.
		if( accessoryData == null )
			return;

		if( accessoryData.AccessoryScript == null )
			return;

		accessory_data = accessoryData;

		// Placing an owned item clears any earlier selection mark.
		SetClickImage( false );
			
		SetEnhanceLevel( accessoryData.enchantLevel );
		SetGrade( accessoryData.AccessoryScript.AccGrade );
		SetAccessoryImage( accessoryData.AccessoryScript, accessoryData.enchantLevel );		
	}
    
	/// <summary>
	/// _level is accepted but not passed on; the icon depends on the script alone.
	/// </summary>
	public void SetAccessoryImage( GDS_ClientDefine.GDS_Accessory _accessory_script, int _level = 0 )
	{
		if( null != accessoryImageUI )
		{
			accessoryImageUI.SetAccessoryImage( _accessory_script );
		}
	}

	private void SetElement( GDE_ActorElement eElemType )
	{
		if( null != element )
		{
			element.gameObject.SetActive( true );
			element.SetElement( eElemType );
		}
	}

	private void SetGrade( int grade )
	{
		if( null != gradeUI )
		{
			gradeUI.gameObject.SetActive( true );
			gradeUI.SetGrade( grade, 0, false );
		}
	}

	private void SetEnhanceLevel( int level )
	{
		if( null != txt_enhance_Lv )
		{
			// The text is hidden at level 0 or below but still written, so level 3 shows "+3"
			// while level 0 hides "+0".
			txt_enhance_Lv.gameObject.SetActive( level > 0 );
			txt_enhance_Lv.text = string.Format( "+{0}", level );
		}
	}

	public void Unequip()
	{
        if (null != accessoryImageUI)
        {
            accessoryImageUI.Clear();
        }

        if ( null != element )
		{
			element.gameObject.SetActive( false );
		}

		if( null != txt_enhance_Lv )
		{
			txt_enhance_Lv.gameObject.SetActive( false );
		}

		if( null != gradeUI )
		{
			gradeUI.gameObject.SetActive( false );
		}

		// itemGdsData and runeAbilityInfo are left as they were; only the owned item is dropped.
		accessory_data = null;
	}

	public void SetClickSlotEventFunc( Action<EquipAccSlotUI> func )
	{
		_notifyClickSlot = func;
	}

	public void OnClickSlot()
	{
		if( null != _notifyClickSlot )
			_notifyClickSlot( this );
	}

	public void SetClickImage( bool IsOK )
	{
		if( null != SelectImage )
			SelectImage.enabled = IsOK;
	}

	public bool GetClickImage()
	{
		// Unlike SetClickImage, this reads SelectImage without a null check, so it must be
		// assigned.
		return SelectImage.enabled;
	}
}
