using UnityEngine;

/// <summary>
/// equip slot script;
/// </summary>
public partial class HeroRuneSlot : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
	// * equip slot rune data (actor add rune list);
	public GameObject selectEffectObj;
	public RuneImageUI runeImageUI;
	public UnityEngine.UI.Text levelText;
	public ActorGradeUI runeGrade;

	RuneData _ruenData;
	GDS_ClientDefine.GDS_Rune _runeScript;
	RuneAbilityInfo _runeAbilityInfo;
	GameObject _runeInfoObj;
	int _enchantLevel;
	int _runeGrade;
	bool _isActiveEffect;

	public RuneData curRuneData { get { return _ruenData; } }

	#region public function;
	/// <summary>
	/// initiate function;
	/// * on rune data option, inventory/ mix window ,, equip slot;
	/// </summary>
	/// <param name="_rune_data"></param>
	public void Init(RuneData _rune_data)
	{
		Clear();

		_ruenData = _rune_data;

		if (_rune_data == null)
			return;

		// Level and grade are copied so SetRuneInfo can show them later without the rune data.
		_enchantLevel = _rune_data.enchantLevel;
		_runeGrade = _rune_data.runeScript.RuneGrade;
		SetRuneImage(_rune_data.runeScript, _rune_data.enchantLevel);
	}

	/// <summary>
	/// initiate function;
	/// * on stat tooltip;
	/// </summary>
	/// <param name="_ability_info"></param>
	/// <param name="_rune_script"></param>
	public void Init(RuneAbilityInfo _ability_info, GDS_ClientDefine.GDS_Rune _rune_script)
	{
		Clear();
		_runeScript = _rune_script;

		if (_rune_script == null)
			return;

		_runeAbilityInfo = _ability_info;
		_enchantLevel = _runeAbilityInfo.EnchantLevel;
		_runeGrade = _rune_script.RuneGrade;
		SetRuneImage(_rune_script, _runeAbilityInfo.EnchantLevel);
	}

	// set rune image;
	void SetRuneImage(GDS_ClientDefine.GDS_Rune _script, int _enchant_level)
	{
		if (null != runeImageUI)
			runeImageUI.SetRuneImage(_script, _enchant_level);
	}
	#endregion;

	/// <summary>
	/// set rune info as event;
	/// *call from HeroRuneSlotGroup;
	/// </summary>
	/// <param name="_active"></param>
	public void SetRuneInfo(bool _active)
	{
		if (null == levelText || null == runeGrade)
			return;

		if (null == _runeInfoObj)
			_runeInfoObj = levelText.transform.parent.gameObject;

		if (null != _runeInfoObj)
		{
			// Info is only shown when the slot holds rune data or ability info, regardless of the
			// requested state.
			var active = (_ruenData != null || _runeAbilityInfo != null) ? _active : false;
			_runeInfoObj.SetActive(active);

			if (active)
			{
				// Zero enchant shows no text; level 3 shows "+3".
				levelText.text = (0 < _enchantLevel) ? "+" + _enchantLevel.ToString() : string.Empty;
				runeGrade.SetGrade(_runeGrade, 0, false);
			}
		}
	}

	/// <summary>
	/// clear data;
	/// </summary>
	public void Clear()
	{
		if (null != runeImageUI)
			runeImageUI.Clear();

		CloseEffectObject();
		_ruenData = null;
		_runeScript = null;
		_runeAbilityInfo = null;
		// Clear hides the info but keeps _enchantLevel and _runeGrade; they are overwritten by the
		// next Init.
		SetRuneInfo(false);
	}

	public void CloseEffectObject()
	{
		if (null != selectEffectObj)
			selectEffectObj.SetActive(false);
	}

	#region event process;
	/// <summary>
	/// called on opend sub window;
	/// </summary>
	/// <param name="_type"></param>
	void OnOpenSubWindow(SubWindowType _type)
	{
		// Item info sub windows keep the selection effect; any other sub window hides it.
		if (_type != SubWindowType.actorEquipItemInfo && _type != SubWindowType.actorHasItemInfo)
		{
			CloseEffectObject();
		}
	}

	/// <summary>
	/// called on closed sub window;
	/// </summary>
	/// <param name="_type"></param>
	void OnClosedSubWindow(SubWindowType _type)
	{
		// Closing item info or a rune tooltip ends the selection; other closes restore the effect
		// from _isActiveEffect.
		if (_type == SubWindowType.actorEquipItemInfo || _type == SubWindowType.runeTooltip)
		{
			// equip item info or rune tooltip closed, close the effect;
			CloseEffectObject();
			_isActiveEffect = false;
		}
		else
		{
			if (CheckSubWindow())
				UIMgr.SetActive(selectEffectObj, _isActiveEffect);
		}
	}

	void OnChangedSelectEquipRuneData(RuneData _rune_data)
	{
		if (_rune_data == null)
		{
			CloseEffectObject();
			_isActiveEffect = false;
			return;
		}

		// Selecting a different rune deselects this slot; reselecting the same rune keeps its
		// effect.
		if (_ruenData != _rune_data)
		{
			CloseEffectObject();
			_isActiveEffect = false;
		}
	}
	#endregion;

	#region virtual - public function;
	void OnEnable()
	{
		UIMgr.eventOpenSubWindow += OnOpenSubWindow;
		UIMgr.eventClosedSubWindow += OnClosedSubWindow;
		RuneDataMgr.eventChangedSelectEquipRuneData += OnChangedSelectEquipRuneData;
	}

	void OnDisable()
	{
		// clear all events;
		UIMgr.eventOpenSubWindow -= OnOpenSubWindow;
		UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
		RuneDataMgr.eventChangedSelectEquipRuneData -= OnChangedSelectEquipRuneData;
	}
	#endregion;

	/// <summary>
	/// The selection effect comes back only on a slot that still holds the selected rune.
	/// </summary>
	bool CheckSubWindow()
	{
		return _isActiveEffect && (_ruenData != null || _runeAbilityInfo != null);
	}

	/// <summary>
	/// A touched worn rune is highlighted and selected (an empty slot drops the selection).
	/// </summary>
	public void OnPointerClick(UnityEngine.EventSystems.PointerEventData _event_data)
	{
		_isActiveEffect = null != _ruenData;
		UIMgr.SetActive(selectEffectObj, _isActiveEffect);
		RuneDataMgr.Instance.SelectEquipRune(_ruenData);
	}
}
