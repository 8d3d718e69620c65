/*
 * Shows one hero's class, combat power, level, experience and ability stats, and which of the
 * growth, promotion and transcendence buttons can be used. Init(ActorData) keeps the hero in
 * _actorData, so handlers whose events carry no hero, such as a mode change, an enchant end or a
 * rune enhance, redraw that same hero. Init(BattleActorData) shows another player's hero from its
 * battle data, computing combat power locally. It also clears _actorData, so those handlers then
 * do nothing. Handlers are added in OnEnable and removed in OnDisable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public partial class HeroInfoWindow_Info : MonoBehaviour
{
	public ActorClassUI classUI;
	public Text combatPowerText;
	public LocalizeString levelText;
	public LocalizeString expBarText;
	public ExpBarUI expBar;
	public GameObject promoteDisableBtn;
	public GameObject growupDisableBtn;
	public GameObject transcendDisableBtn;
	public Button transcendButton;
	public Button promoteButton;
	public LocalizeString growupText;
	public List<AbilityPreviewUI> heroAbilList;
	/// <summary>
	/// Found in OnEnable as the Button on growupText's parent, not assigned in the inspector.
	/// </summary>
	private Button _growupButton;
	private ActorData _actorData;
	public void Init(ActorData _actor_data)
	{
		// Without a hero or its script, nothing is redrawn and the previous hero stays shown.
		if (_actor_data == null || _actor_data.actorScript == null)
		{
			return;
		}
		this._actorData = _actor_data;
		GDS_ClientDefine.GDS_Actor actorScript = _actor_data.actorScript;
		this.SetClass(actorScript);
		this.SetCombatPower(_actor_data.combatPower);
		this.SetLevelText(_actor_data.actorMaxLevel, _actor_data.actorLevel);
		this.SetExp(_actor_data);
		this.SetAbilityList(actorScript, _actor_data.actorLevel, _actor_data.transLevel, _actor_data.transCount, _actor_data.awakeInven.awakeSlots, _actor_data.RuneInven.EquipSlots, _actor_data.AccessoryInven.EquipSlots);
		this.SetGrowupText(_actor_data.actorLevel, _actor_data.actorMaxLevel);
		this.SetButtonInteractable(actorScript, _actor_data.actorLevel, _actor_data.actorMaxLevel, _actor_data.awakenLevel, _actor_data.leaderSkill, _actor_data.transCount);
	}
	private void SetClass(GDS_ClientDefine.GDS_Actor _actor_script)
	{
		if (null != this.classUI)
		{
			this.classUI.SetClassImage(_actor_script.ClassType, _actor_script.ElementType);
		}
	}
	private void SetCombatPower(int _combat_power)
	{
		if (null != this.combatPowerText)
		{
			this.combatPowerText.text = Helper_Account.ConvertGoodsNumber(_combat_power);
		}
	}
	private void SetLevelText(int _actor_max_level, int _actor_level)
	{
		if (null != this.levelText)
		{
			// The locale key gets one argument, such as "12/60": the current level over the
			// maximum.
			this.levelText.SetLocaleKey("ui_character_lv", new string[]
			{
				string.Format("{0}/{1}", _actor_level, _actor_max_level)
			});
		}
	}
	private void SetAbilityList(GDS_ClientDefine.GDS_Actor _actor_script, int _actor_level, int _trans_level, int _trans_count, AwakeInfo[] _awake_abil_array, RuneAbilityInfo[] _equip_rune_abil_array, AccessoryAbilityInfo[] _equip_accessory_abil_array)
	{
		// The ability list is filled only when at least one preview entry exists.
		if (this.heroAbilList != null && 0 < this.heroAbilList.Count)
		{
			LobbyActorSimulator.ApplySimulator_ForDetailView(this.heroAbilList, _actor_script, _actor_level, _trans_level, _trans_count, _awake_abil_array, _equip_rune_abil_array, _equip_accessory_abil_array);
		}
	}
	private void SetGrowupText(int _actor_level, int _max_level)
	{
		if (null != this.growupText)
		{
			// Below the maximum level the growth button shows the combine label; at the maximum it
			// shows the awake label.
			string key = (_actor_level != _max_level) ? "ui_character_btn_combine" : "ui_character_btn_awake";
			this.growupText.SetLocaleKey(key, new string[0]);
		}
	}
	private void SetButtonInteractable(GDS_ClientDefine.GDS_Actor _actor_script, int _actor_level, int _actor_max_level, int _awake_level, int _leader_skill, int _trans_count)
	{
		// Each button is shown when its check passes, and its disabled counterpart is shown
		// otherwise. A missing button skips its whole pair.
		bool flag = false;
		if (null != this._growupButton)
		{
			flag = this.IsActiveGrowup(_actor_script);
			this._growupButton.gameObject.SetActive(flag);
			if (null != this.growupDisableBtn)
			{
				bool active = (!flag) ? true : false;
				this.growupDisableBtn.SetActive(active);
			}
		}
		if (null != this.promoteButton)
		{
			flag = this.IsActivePromote(_actor_script, _actor_level, _actor_max_level);
			this.promoteButton.gameObject.SetActive(flag);
			if (null != this.promoteDisableBtn)
			{
				bool active2 = (!flag) ? true : false;
				this.promoteDisableBtn.SetActive(active2);
			}
		}
		if (null != this.transcendButton)
		{
			flag = this.IsActiveTranscend(_actor_script, _actor_level, _actor_max_level, _awake_level, _leader_skill);
			this.transcendButton.gameObject.SetActive(flag);
			if (null != this.transcendDisableBtn)
			{
				// The disabled transcend button is not simply the inverse. It shows once the
				// transcend count reaches GameDB.MaxTranscendenceCount, or for a grade 6 hero that
				// cannot transcend. A grade 5 hero below the count shows neither button.
				bool active3 = GameDB.MaxTranscendenceCount <= _trans_count || (_actor_script.Grade == 6 && !flag);
				this.transcendDisableBtn.SetActive(active3);
			}
		}
	}
	private bool IsActiveGrowup(GDS_ClientDefine.GDS_Actor _actor_script)
	{
		// Every class except Material can grow.
		return GDE_ActorClass.Material != _actor_script.ClassType;
	}
	private bool IsActivePromote(GDS_ClientDefine.GDS_Actor _actor_script, int _actor_level, int _actor_max_level)
	{
		// Heroes of the AvatarMaxLevel material type can promote at maximum level below grade 5.
		// Others need a non-Material class, a grade other than 6, and maximum level. Example: a
		// grade 4 hero at 40/40 can promote, but at 39/40 it cannot.
		if (_actor_script.ActorMaterialType == GDE_ActorMaterialType.AvatarMaxLevel)
		{
			return _actor_max_level == _actor_level && _actor_script.Grade < 5;
		}
		return GDE_ActorClass.Material != _actor_script.ClassType && 6 != _actor_script.Grade && _actor_max_level == _actor_level;
	}
	private bool IsActiveTranscend(GDS_ClientDefine.GDS_Actor _actor_script, int _actor_level, int _actor_max_level, int _awake_level, int _leader_skill)
	{
		// All conditions must hold: grade 6, maximum level, awake level 5, and a leader skill both
		// in the script and on the hero.
		return _actor_script.Grade == 6 && _actor_max_level == _actor_level && _awake_level == 5 && 0 < _actor_script.LeaderSkill && 0 < _leader_skill;
	}
	private void OnChangedAwakeSkill(ActorData _actor_data, int _open_awake_skill_index)
	{
		this.Init(_actor_data);
	}
	private void OnChangedActorData(ActorData _actor_data)
	{
		this.Init(_actor_data);
	}
	private void OnEquipRune(RuneData _rune_data, ActorData _actor_data)
	{
		this.Init(_actor_data);
	}
	private void OnUnequipRune(RuneData _rune_data, ActorData _actor_data)
	{
		this.Init(_actor_data);
	}
	private void OnEquipAccessory(AccessoryData _accessory_data, ActorData _actor_data)
	{
		this.Init(_actor_data);
	}
	private void OnUnequipAccessory(AccessoryData _accessory_data, ActorData _actor_data)
	{
		this.Init(_actor_data);
	}
	private void OnEnable()
	{
		// Looked up once, the first time the window is enabled with a growth label.
		if (null == this._growupButton && null != this.growupText)
		{
			this._growupButton = this.growupText.transform.parent.GetComponent<Button>();
		}
		ActorDataMgr.eventOpenAwakeSkill += new Action<ActorData, int>(this.OnChangedAwakeSkill);
		ActorDataMgr.eventSelectedActorData += new Action<ActorData>(this.OnChangedActorData);
		ActorDataMgr.eventChangedAwakeSkillGrade += new Action<ActorData>(this.OnChangedActorData);
		ActorDataMgr.eventChangedHeroInfoMode += new Action<HeroInfoType, bool>(this.OnChangedHeroInfoMode);
		RuneDataMgr.eventEquipRune += new Action<RuneData, ActorData>(this.OnEquipRune);
		RuneDataMgr.eventUnequipRune += new Action<RuneData, ActorData>(this.OnUnequipRune);
		RuneDataMgr.eventEnhanceRune += new Action<RuneData>(this.OnEnhanceRune);
		RuneDataMgr.eventEndEnchantAni += new Action<bool>(this.OnEndEnchantAni);
		AccessoryDataMgr.eventEquipAccessory += new Action<AccessoryData, ActorData>(this.OnEquipAccessory);
		AccessoryDataMgr.eventUnequipAccessory += new Action<AccessoryData, ActorData>(this.OnUnequipAccessory);
		ActorDataMgr.eventEndAwakeEnchantAni += new Action<bool>(this.OnEndAwakeEnchantAni);
	}
	private void OnDisable()
	{
		// Removes every handler OnEnable adds, so a hidden window stops redrawing on these static
		// events.
		ActorDataMgr.eventOpenAwakeSkill -= new Action<ActorData, int>(this.OnChangedAwakeSkill);
		ActorDataMgr.eventSelectedActorData -= new Action<ActorData>(this.OnChangedActorData);
		ActorDataMgr.eventChangedAwakeSkillGrade -= new Action<ActorData>(this.OnChangedActorData);
		ActorDataMgr.eventChangedHeroInfoMode -= new Action<HeroInfoType, bool>(this.OnChangedHeroInfoMode);
		RuneDataMgr.eventEquipRune -= new Action<RuneData, ActorData>(this.OnEquipRune);
		RuneDataMgr.eventUnequipRune -= new Action<RuneData, ActorData>(this.OnUnequipRune);
		RuneDataMgr.eventEnhanceRune -= new Action<RuneData>(this.OnEnhanceRune);
		RuneDataMgr.eventEndEnchantAni -= new Action<bool>(this.OnEndEnchantAni);
		AccessoryDataMgr.eventEquipAccessory -= new Action<AccessoryData, ActorData>(this.OnEquipAccessory);
		AccessoryDataMgr.eventUnequipAccessory -= new Action<AccessoryData, ActorData>(this.OnUnequipAccessory);
		ActorDataMgr.eventEndAwakeEnchantAni -= new Action<bool>(this.OnEndAwakeEnchantAni);
	}
	/// <summary>
	/// Exp bar of the current level, e.g. "350/500" of the level's own range.
	/// </summary>
	private void SetExp(ActorData _actor_data)
	{
		// Both values are relative to the level's minimum: exp 1350 within a range of 1000 to 1500
		// reads 350/500.
		int curExp = _actor_data.actorExp - _actor_data.actorMinExp;
		int maxExp = _actor_data.actorMaxExp - _actor_data.actorMinExp;
		if (null != this.expBar)
		{
			this.expBar.Init(_actor_data.actorSerialID, _actor_data.actorLevel, _actor_data.actorExp, _actor_data.actorMinExp, _actor_data.actorMaxExp, false);
		}
		if (null != this.expBarText)
		{
			// At the maximum level, the text reads MAX instead of the numbers.
			this.expBarText.SetCustomText(_actor_data.isMaxLevel ? "MAX" : string.Format("{0}/{1}", curExp, maxExp));
		}
	}
	/// <summary>
	/// Leaving a growth mode shows the hero again with what it changed.
	/// </summary>
	private void OnChangedHeroInfoMode(HeroInfoType _info_type, bool _is_mode)
	{
		// Only leaving a mode redraws; entering one does nothing here.
		if (!_is_mode)
		{
			this.Init(this._actorData);
		}
	}
	private void OnEnhanceRune(RuneData _rune_data)
	{
		// Only a rune equipped on the shown hero redraws it.
		if (_rune_data != null && _rune_data.EquipActorData == this._actorData)
		{
			this.Init(this._actorData);
		}
	}
	private void OnEndEnchantAni(bool _is_success)
	{
		// Redraws whether or not the enchant succeeded.
		this.Init(this._actorData);
	}
	private void OnEndAwakeEnchantAni(bool _is_success)
	{
		this.Init(this._actorData);
	}
	/// <summary>
	/// Another player's hero: its level, skills and equipment as the battle data carry them.
	/// </summary>
	public void Init(BattleActorData _actor_data)
	{
		GDS_ClientDefine.GDS_Actor actorScript = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Actor>(_actor_data.actorID);
		if (actorScript == null)
		{
			return;
		}
		// Cleared so that handlers redrawing _actorData no longer touch this panel, since Init
		// returns on null.
		this._actorData = null;
		AwakeInfo[] awakeArray = _actor_data.GetAwakeArray();
		// Missing rune or accessory lists are passed on as null.
		RuneAbilityInfo[] runeArray = (_actor_data.equipRuneList != null) ? _actor_data.equipRuneList.ToArray() : null;
		AccessoryAbilityInfo[] accessoryArray = (_actor_data.equipAccessoryList != null) ? _actor_data.equipAccessoryList.ToArray() : null;
		this.SetClass(actorScript);
		// Combat power is computed from the same script, levels, and awake, rune and accessory
		// arrays that the ability list gets.
		this.SetCombatPower((int)GameCalculation.GetCombatPower(actorScript, _actor_data.actorLevel, _actor_data.transLevel, _actor_data.transCount, awakeArray, runeArray, accessoryArray));
		this.SetLevelText(_actor_data.actorMaxLevel, _actor_data.actorLevel);
		// Experience, the growth label and the buttons are not updated for another player's hero.
		this.SetAbilityList(actorScript, _actor_data.actorLevel, _actor_data.transLevel, _actor_data.transCount, awakeArray, runeArray, accessoryArray);
	}
}
