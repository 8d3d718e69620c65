/*
 * Draws one of a hero's equipped accessory slots: icon, enchant level, grade, lock state, a
 * selection highlight and a set-effect object. A slot is filled either from an owned AccessoryData
 * or from an AccessoryAbilityInfo plus its sheet row, and Clear resets both sources before each
 * fill. The highlight follows AccessoryDataMgr's equipped-accessory selection and the opening and
 * closing of sub-windows. The set effect is hidden during the listed hero-info modes and while the
 * assessment or chat window is open. The highlight is turned on only when the slot holds its own
 * accessory, and the set effect comes back only when the slot holds data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public partial class HeroAccessorySlot : MonoBehaviour, IPointerClickHandler {
	
	/// <summary>
	/// 장착중인 영웅의 유물 정보 오브젝트
	/// </summary>
	public GameObject				equipAccessoryObj	= null;

	/// <summary>
	/// 아직 사용하지 않은 유물 슬롯의 잠금 오브젝트
	/// </summary>
	public GameObject				lockObj				= null;

	public Transform				effectParent		= null;
	private GameObject				effectObj			= null;
	public GDE_AccessoryType		accessoryType;

	public GameObject				selectEffectObj		= null;
	public UIAssetIcon				accessoryIcon		= null;
	public LocalizeString			level_Text			= null;
	public ActorGradeUI				accessoryGrade		= null;


	private AccessoryData			_accessoryData		= null;
	private GDS_ClientDefine.GDS_Accessory		_accessoryScript	= null;
	private AccessoryAbilityInfo	_accessoryAbilityInfo = null;
	private GameObject				_accessoryInfoObj	= null;
	/// <summary>
	/// Cached values that SetAccessoryInfo shows, filled by whichever Init ran.
	/// </summary>
	private int						_enchantLevel		= 0;
	private int						_accessoryGrade		= 0;
	private int						_accessorySet		= 0;
	/// <summary>
	/// Whether the selection highlight should be on; it is kept so the highlight can return after
	/// an unrelated sub-window closes.
	/// </summary>
	private bool					_isActiveEffect		= false;
	private string					_curEffectName		= string.Empty;

	[HideInInspector]
	public AccessoryData curAccessoryData{ get{ return _accessoryData; } }
	[HideInInspector]
	public GDS_ClientDefine.GDS_Accessory curAccessoryScript{ get{ return _accessoryScript; } }


	/// <summary>
	/// Even a null accessory hides the lock and shows the equip object; only the cached values and
	/// the icon stay empty. curAccessoryScript stays null on this path.
	/// </summary>
	public void  Init(AccessoryData _accessory_data)
	{
		Clear();
		_accessoryData		= _accessory_data;
		// 유물 있음 표시 처리
		if( null != lockObj )
		{
			lockObj.SetActive(false);
		}

		if( null != equipAccessoryObj )
		{
			equipAccessoryObj.SetActive(true);
		}

		if( null == _accessory_data )
			return;

		_enchantLevel		= _accessory_data.enchantLevel;
		_accessoryGrade		= _accessory_data.AccessoryScript.AccGrade;
		_accessorySet		= _accessory_data.AccessoryScript.AccSet;
		SetAccessoryImage(_accessory_data.AccessoryScript, _accessory_data.enchantLevel);
	}

	/// <summary>
	/// Used when only the ability info and the sheet row are known. The enchant level comes from
	/// the ability info, which is read whenever the script is given.
	/// </summary>
	public void Init(AccessoryAbilityInfo _ability_info, GDS_ClientDefine.GDS_Accessory _accessory_script)
	{
		Clear();
		_accessoryScript	= _accessory_script;
		// 유물 있음 표시 처리
		if( null != lockObj )
			lockObj.SetActive(false);

		if( null != equipAccessoryObj )
			equipAccessoryObj.SetActive(true);

		if( null == _accessory_script )
			return;

		_accessoryAbilityInfo = _ability_info;
		_enchantLevel		= _accessoryAbilityInfo.EnchantLevel;
		_accessoryGrade		= _accessory_script.AccGrade;
		_accessorySet		= _accessory_script.AccSet;
		SetAccessoryImage(_accessory_script, _accessoryAbilityInfo.EnchantLevel);
	}


	private void SetAccessoryImage(GDS_ClientDefine.GDS_Accessory _script, int _enchant_level)
	{
		if( null != accessoryIcon )
		{
			accessoryIcon.LoadImage( _script.IconPath, true );
		}
	}


	public bool	SetLock()
	{
		// Without a lock object the slot is left unchanged and reports unlocked.
		if(null == lockObj)
		{
			return false;
		}

		// The lock is decided per accessory type by Helper_Accessory, and a locked slot hides the
		// equip object.
		bool	bLock	= Helper_Accessory.IsLockAccessorySlot(accessoryType);
		if(null != lockObj)
		{
			lockObj.SetActive(bLock);
		}

		if( null != equipAccessoryObj )
		{
			equipAccessoryObj.SetActive( !bLock );
		}

		return	bLock;
	}

	public void SetAccessoryInfo(bool _active)
	{
		if( null == level_Text || null == accessoryGrade ) 
			return;

		// The info group is the level text's parent, found once.
		if( null == _accessoryInfoObj )
			_accessoryInfoObj = level_Text.transform.parent.gameObject;

		// 유물 단계 & 레벨 표시
		if( null != _accessoryInfoObj )
		{
			bool _is_true = false;
			// Shown only when requested and the slot holds either source. The level text is
			// written only for an enchant level above zero.
			if( _accessoryData != null || _accessoryAbilityInfo != null )
				_is_true = _active;

			_accessoryInfoObj.SetActive(_is_true);
			if( _is_true )
			{
				if( 0 < _enchantLevel )
				{
					level_Text.SetLocaleKey( "ui_character_lv", _enchantLevel.ToString() );
				}
				accessoryGrade.SetGrade(_accessoryGrade, Helper_Accessory.FindSetIndex(_accessorySet), false);
			}
		}
	}

	private void OnChangedHeroInfoMode(HeroInfoType _info_type, bool _is_mode)
	{
		switch( _info_type )
		{
		case HeroInfoType.Sell:
		case HeroInfoType.Growup:
		case HeroInfoType.Promote:
		case HeroInfoType.WideActorList:
		case HeroInfoType.Transcend:
		case HeroInfoType.AccessoryPromote:
		case HeroInfoType.AccessoryEnchant:
			// Each of these seven modes hides the set effect while it is on and shows it again
			// when it ends.
			SetActiveSetEffect(!_is_mode);
			break;
		}
	}


	//===============================================================
	//--- UI Handler
	//===============================================================

	public void Clear()
	{
		if(null != accessoryIcon)
		{
			accessoryIcon.UnloadImage();
		}
		// Both data sources are reset, so IsAbleActiveSetEffect and CheckSubWindow report false
		// until the next Init.
		ClearSetEffectObject();
		CloseEffectObject();
		_accessoryData			= null;
		_accessoryScript		= null;
		_accessoryAbilityInfo	= null;
		SetAccessoryInfo(false);
	}

	public void SetActiveSetEffect(bool active)
	{
		if( null != effectObj )
		{
			effectObj.SetActive(active);
		}
	}

	public void CloseEffectObject()
	{
		if(null != selectEffectObj )
		{
			selectEffectObj.SetActive( false );
		}
	}

	private void OnOpenSubWindow(SubWindowType _type)
	{
		// Any sub-window other than the two accessory info windows hides the highlight.
		// _isActiveEffect is kept, so closing that window can restore it.
		if( _type != SubWindowType.actorEquipAccessoryInfo && _type != SubWindowType.actorHasAccessoryInfo )
		{
			CloseEffectObject();
		}

		if( _type == SubWindowType.assessment || _type == SubWindowType.chat)
		{
			SetActiveSetEffect( false );
		}
	}

	private void OnClosedSubWindow(SubWindowType _type)
	{
		// Closing the equip info or the tooltip ends the selection. Closing another window
		// restores the highlight if this slot was selected and still has data.
		if( _type == SubWindowType.actorEquipAccessoryInfo || _type == SubWindowType.accessoryTooltip )
		{
			CloseEffectObject();
			_isActiveEffect = false;
		}
		else if( CheckSubWindow() )
		{
			UIMgr.SetActive(selectEffectObj, _isActiveEffect);
		}

		// The set effect returns after assessment or chat only if this accessory still completes a
		// set.
		if( _type == SubWindowType.assessment || _type == SubWindowType.chat )
		{
			if ( IsAbleActiveSetEffect() )
			{
				SetActiveSetEffect( true );
			}
		}
	}

	private void OnChangedSelectEquipAccessoryData(AccessoryData _accessory_data)
	{
		// Clearing the selection or moving it elsewhere drops this slot's highlight. Slots filled
		// only from ability info never match, since their _accessoryData is null.
		if( null == _accessory_data )
		{
			CloseEffectObject();
			_isActiveEffect = false;
		}
		else if( _accessoryData != _accessory_data )
		{
			CloseEffectObject();
			_isActiveEffect = false;
		}
	}

	/// <summary>
	/// A touched worn accessory is highlighted and selected (an empty slot drops the selection).
	/// </summary>
	public void OnPointerClick(PointerEventData _event_data)
	{
		// A slot without its own accessory data shows no highlight and passes null, which drops
		// the selection.
		_isActiveEffect = null != _accessoryData;
		UIMgr.SetActive(selectEffectObj, _isActiveEffect);
		AccessoryDataMgr.Instance.SelectEquipAccessory(_accessoryData);
	}

	private void OnEnable()
	{
		ActorDataMgr.eventChangedHeroInfoMode += OnChangedHeroInfoMode;
		UIMgr.eventOpenSubWindow	+= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow	+= OnClosedSubWindow;
		AccessoryDataMgr.eventChangedSelectEquipAccessoryData	+= OnChangedSelectEquipAccessoryData;
	}

	private void OnDisable()
	{
		ActorDataMgr.eventChangedHeroInfoMode -= OnChangedHeroInfoMode;
		UIMgr.eventOpenSubWindow	-= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow	-= OnClosedSubWindow;
		AccessoryDataMgr.eventChangedSelectEquipAccessoryData	-= OnChangedSelectEquipAccessoryData;
	}

	/// <summary>
	/// Shows the set effect (the object under effectParent) while this slot's accessory completes a
	/// set.
	/// </summary>
	public void SetSetEffect(bool _active)
	{
		if( null == effectObj && null != effectParent )
		{
			effectObj = effectParent.gameObject;
		}

		// The flag is stored even when effectObj is missing, and the effect shows only while the
		// slot holds data.
		_isSetEffect = _active;
		SetActiveSetEffect(IsAbleActiveSetEffect());
	}

	private bool _isSetEffect = false;

	private void ClearSetEffectObject()
	{
		_isSetEffect = false;
		SetActiveSetEffect(false);
	}

	private bool IsAbleActiveSetEffect()
	{
		return _isSetEffect && ( null != _accessoryData || null != _accessoryAbilityInfo );
	}

	/// <summary>
	/// The selection highlight comes back only on a slot that still holds the selected accessory.
	/// </summary>
	private bool CheckSubWindow()
	{
		return _isActiveEffect && ( null != _accessoryData || null != _accessoryAbilityInfo );
	}
}
