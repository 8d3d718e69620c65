/*
 * Shows the ancient raid boss's environment skill state: an icon with a count badge, and a skill
 * name that appears for two seconds when the skill fires. While enabled it listens for the static
 * fire event and for the end of battle. Firing refreshes the count and visuals, and battle end
 * drops the held references and zeroes the count. On enable, a stage already held with a positive
 * boss skill count restores the icon and badge at once.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class BattleAncientRaidEnvSkillObject : MonoBehaviour
{
	public	GameObject		skill_name_GO;
	public	Text			skill_name_text;
	public	Color			skill_name_color;
	public	GameObject		skill_Icon_GO;
	public	Image			skill_Icon;
	public	Text			skill_count_text;

	int		_skill_count;
	GDS_ClientDefine.GDS_EnvSkill	_envSkill;
	BattleHandle_AncientGodRaid		_battleHandle;
	BattleStage_AncientDungeon		_battlestage;
	bool	_fire_env_skill;

	void OnEnable()
	{
		BattleHandle.eventFinishBattle += OnFinishBattle;

		BattleStage_AncientDungeon.eventFierBossEvnSkill += OnFireSkill;

		if (null != _battlestage)
		{
			_skill_count = _battlestage.BossEnvSkillCount;
			// Only a positive count shows the icon; zero or less leaves the visuals as they were.
			if (0 < _skill_count)
			{
				SetBuffObject();
			}
		}
	}

	void OnDisable()
	{
		BattleHandle.eventFinishBattle -= OnFinishBattle;

		BattleStage_AncientDungeon.eventFierBossEvnSkill -= OnFireSkill;
	}

	void Reless()
	{
		_battleHandle = null;
		_battlestage = null;
		_envSkill = null;
		_skill_count = 0;
	}

	void OnFireSkill(int _fire_count)
	{
		_skill_count = _fire_count;

		PrintSkillName ( _envSkill );

		SetBuffObject();
	}

	void SetBuffObject()
	{
		if (null != skill_Icon_GO)
		{
			if (skill_Icon_GO.activeSelf == false)
			{
				UIMgr.SetActive(skill_Icon_GO, true);
			}
		}

		if (null != skill_count_text)
		{
			// The number shows only from two up; with a count of 1 the icon stands alone, though
			// the text is still written.
			UIMgr.SetActive( skill_count_text.gameObject, 1 < _skill_count);
			skill_count_text.text = _skill_count.ToString();
		}
	}

	void OnFinishBattle(BattleFinishType _finish_type)
	{
		Reless();
	}


	/// <summary>
	/// 발동한 환경 스킬 이름을 잠시 띄운다.
	/// </summary>
	void PrintSkillName(GDS_ClientDefine.GDS_EnvSkill _env_skill)
	{
		if (null == _env_skill)
			return;

		if (null != skill_name_text)
		{
			skill_name_text.text = LocalizeMgr.GetLocalizeString(_env_skill.InName);
			skill_name_text.color = skill_name_color;
		}

		if (null != skill_name_GO)
		{
			UIMgr.SetActive(skill_name_GO, true);
			// Stopping by name before restarting means a second firing within two seconds restarts
			// the hide timer, so the earlier coroutine cannot hide the new name early.
			StopCoroutine("OnProcess_HideSkillName");
			StartCoroutine("OnProcess_HideSkillName");
		}
	}

	System.Collections.IEnumerator OnProcess_HideSkillName()
	{
		yield return new WaitForSeconds(2.0f);
		UIMgr.SetActive(skill_name_GO, false);
	}
}
