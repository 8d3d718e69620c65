/*
 * Displays one rune in a slot: its icon, grade badge and enhancement text, plus a selection
 * highlight. The overloads fill the slot from table data, from table data with ability info, or
 * from an owned rune. Only the owned-rune overload stores what itemData returns and clears the
 * highlight. Unequip hides everything and drops the stored rune, and clicks go to a single
 * replaceable callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EquipSlotUI : MonoBehaviour
{
    public RuneImageUI runeImageUI;
    public ElementUI element;
    public ActorGradeUI gradeUI;
	public Text txt_enhance_Lv;

    Action<EquipSlotUI> _notifyClickSlot;
	RuneData rune_data;

    public Image SelectImage;

	public GDS_ClientDefine.GDS_Rune itemGdsData;
	public RuneAbilityInfo runeAbilityInfo;

	public RuneData itemData {
		get {
			return rune_data;
		}
	}

	/// <summary>
	/// The enhancement text comes from the table's RuneEnchant, while the icon level comes from
	/// _nLev.
	/// </summary>
	public void EquipItem( GDS_ClientDefine.GDS_Rune runeData, int _nLev = 0)
	{
		if (runeData == null)
			return;

		itemGdsData = runeData;

		SetEnhanceLevel( runeData.RuneEnchant );
		SetGrade( runeData.RuneGrade );
		SetRuneImage(runeData, _nLev);
	}

	/// <summary>
	/// _ability_info is dereferenced, so it must be non-null.
	/// </summary>
	public void EquipItem( GDS_ClientDefine.GDS_Rune _rune_script, RuneAbilityInfo _ability_info )
	{
		if( null == _rune_script )
			return;

		itemGdsData = _rune_script;
		runeAbilityInfo = _ability_info;

		SetEnhanceLevel( runeAbilityInfo.EnchantLevel );
		SetGrade( _rune_script.RuneGrade );
		SetRuneImage( _rune_script, runeAbilityInfo.EnchantLevel );
	}

	/// <summary>
	/// A rune without a script is ignored and the slot keeps its previous contents.
	/// </summary>
	public void EquipItem( RuneData runeData )
	{
		if (runeData == null)
			return;

		if (runeData.runeScript == null)
			return;

		rune_data = runeData;

        SetClickImage(false);
			
		SetEnhanceLevel( runeData.enchantLevel );
		SetGrade( runeData.runeScript.RuneGrade );
		SetRuneImage( rune_data.runeScript, runeData.enchantLevel );
		
	}
    
	/// <summary>
	/// Unlike the accessory slot, the level here is passed on to the rune image.
	/// </summary>
	public void SetRuneImage( GDS_ClientDefine.GDS_Rune _rune_script, int _level = 0 )
	{
		if( null != runeImageUI )
		{
            runeImageUI.SetRuneImage(_rune_script, _level);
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
			// Hidden at level 0 or below, although the text is still set; level 2 shows "+2".
			txt_enhance_Lv.gameObject.SetActive( level > 0 );
			txt_enhance_Lv.text = string.Format( "+{0}", level );
		}
	}

	public void Unequip()
	{
        if (null != runeImageUI)
        {
            runeImageUI.Clear();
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

		// The table data and ability info stay set; only the owned rune is cleared.
		rune_data = null;
	}

	public void SetClickSlotEventFunc( Action<EquipSlotUI> func )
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
}
