/*
 * Panel for another player's hero: level, combat power, class and element image, and up to five
 * skill slots. Clear empties the skill slots and hides the panel, and each setter skips any UI
 * reference that is not assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

//------------------------------------------------------------
// 타유저 프로필의 영웅 상세.
//------------------------------------------------------------
public partial class OtherPlayerActorState : MonoBehaviour
{
	// inspector 연결.
	public Text txtLevel = null;
	public Text txtCombatPower = null;
	public ActorClassUI actorClassUI = null;

	// 스킬 표시.
	public List<LobbySkillSlot> skillSlotList = null;
    public List<AbilityPreviewUI> abil_preview = new List<AbilityPreviewUI>();

	//--------------------------------------------------------
	public void Clear()
	{
		this.ClearSkillSlot();
		this.gameObject.SetActive(false);
	}

	//--------------------------------------------------------
	void SetActorClass(GDE_ActorClass actor_class, GDE_ActorElement actor_element)
	{
		if (null != this.actorClassUI)
		{
			this.actorClassUI.SetClassImage(actor_class, actor_element);
		}
	}

	//--------------------------------------------------------
	void SetLevel(int curr, int max)
	{
		if (null != txtLevel)
		{
			// Both numbers go through the goods formatter and are joined with " / ".
			this.txtLevel.text = Helper_Account.ConvertGoodsNumber(curr) + " / " + Helper_Account.ConvertGoodsNumber(max);

			// Rich text is enabled only when the formatted text contains the word color.
			if (this.txtLevel.text.Contains("color") == true)
			{
				this.txtLevel.supportRichText = true;
			}
			else
			{
				this.txtLevel.supportRichText = false;
			}
		}
	}

	//--------------------------------------------------------
	void SetCombatPower(GDS_ClientDefine.GDS_Actor _script, int _actor_level, AwakeInfo[] _awake_array, RuneAbilityInfo[] _equip_rune_array, AccessoryAbilityInfo[] _equip_accessory_array)
	{
		if (null != this.txtCombatPower)
		{
			// Same derivation as the detail panel: extra levels above GameDB.ActorMaxLevel, then
			// transcendences counted from them.
			int next_level = 0;
			if (GameDB.ActorMaxLevel < _actor_level) {
				next_level = _actor_level - GameDB.ActorMaxLevel;
			}

			int transcendenceCount = 0;
			if (next_level > 0) {
				// 1 extra level gives 1 transcendence, 3 give 2, and 5 give 3, before the cap
				// below.
				transcendenceCount = (next_level / 2) + 1;
			}
			if (transcendenceCount > GameDB.MaxTranscendenceCount) transcendenceCount = GameDB.MaxTranscendenceCount;

			int powerValue = (int)GameCalculation.GetCombatPower(_script, _actor_level, next_level, transcendenceCount, _awake_array, _equip_rune_array, _equip_accessory_array);
			this.txtCombatPower.text = Helper_Account.ConvertGoodsNumber(powerValue);

			if (this.txtCombatPower.text.Contains("color") == true)
			{
				this.txtCombatPower.supportRichText = true;
			}
			else
			{
				this.txtCombatPower.supportRichText = false;
			}
		}
	}

	//--------------------------------------------------------
	void SetActorSkill(GDS_ClientDefine.GDS_Actor _actor_script)
	{
        //스킬.1
        SetSkillAt(0, _actor_script.Skill1, _actor_script.Grade);
        //스킬.2
        SetSkillAt(1, _actor_script.Skill2, _actor_script.Grade);
        //스킬.3
        SetSkillAt(2, _actor_script.Skill3, _actor_script.Grade);
        //스킬.4
        SetSkillAt(3, _actor_script.Skill4, _actor_script.Grade);
        //스킬.5
        SetSkillAt(4, _actor_script.Skill5, _actor_script.Grade);
    }

	//--------------------------------------------------------
	// 스킬 슬롯은 등급이 닿은 만큼 열린다 (슬롯 0 은 1 등급).
	void SetSkillAt(int _index, int _skill_id, int _grade)
	{
		// Indexes past the list and empty entries are skipped, so a list shorter than five slots
		// is allowed.
		if (null != this.skillSlotList && 0 <= _index && _index < this.skillSlotList.Count && null != this.skillSlotList[_index])
		{
			// A slot is open when its index is below the grade: grade 3 opens slots 0, 1 and 2 and
			// leaves 3 and 4 locked. The last argument is the one-based slot number.
			this.skillSlotList[_index].Init(GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(_skill_id), _index < _grade, _index + 1);
		}
	}

	//--------------------------------------------------------
	void ClearSkillSlot()
	{
		if (null != this.skillSlotList)
		{
			int _count = this.skillSlotList.Count;
			for (int i = 0; i < _count; ++i)
			{
			}
		}
	}
}
