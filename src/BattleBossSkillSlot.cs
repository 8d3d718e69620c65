/*
 * One boss skill slot: an icon with tooltip, a fill image that drains as the boss builds stacks
 * toward the skill, and a text with the stacks still needed. Init subscribes to the boss actor's
 * skill stack event, and each event computes a goal fill and either animates down to it or snaps
 * to it. Clear, also run on disable, unsubscribes and stops any running animation, so Init must
 * run again after re-enable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public partial class BattleBossSkillSlot : MonoBehaviour
{
	public Image		skillImage;
	public Image		skillCoolingImage;
	public Text			skillCoolingText;
	public TooltipData_Skill	tooltipData;

	Actor				_owner;
	GDS_ClientDefine.GDS_Skill	_skillScript;
	
	IEnumerator			_skillCollingProcess = null;
	float				_startCoolingValue = 1.0f;
	float				_goalCoolingValue = 1.0f;


	public void Init ( Actor _boss_actor, GDS_ClientDefine.GDS_Skill _skill_scirpt)
	{
		if ((null == _boss_actor) || (_skill_scirpt == null))
		{
			return;
		}

		_owner = _boss_actor;
		_skillScript = _skill_scirpt;

		_owner.eventHandle.eventChangedSkillStack += ChangedSkillStack;

		SetSkillUI();
	}

	void ChangedSkillStack(GDS_ClientDefine.GDS_Skill _skill_script, int curr, int max)
	{
		if( null == skillCoolingImage)
		{
			return;
		}
		
		// A null skill in the event is taken to mean this slot; any other skill is ignored.
		if ((_skill_script != null) && (_skill_script != _skillScript))
		{
			return;
		}
		
		// Fill is 1 minus curr/max, clamped: curr 1 and max 4 give 0.75; max 0 or less counts as
		// ratio 1, so the fill becomes 0.
		float ratio = 0f;
		if (max <= 0)
		{
			ratio = 1f;
		}
		else
		{
			ratio = (float)curr / (float)max;
		}
		
		_goalCoolingValue = (1f - ExtendMath.Clamp01( ratio));
		
		// A falling fill animates; a rising one (such as a reset) snaps at once and cancels any
		// running animation.
		if (_startCoolingValue > _goalCoolingValue)
		{
			if (null == _skillCollingProcess)
			{
				// 쿨타임 도는 중;
				_skillCollingProcess = Process_SkillCooling ();
				// A running animation is not restarted; it reads _goalCoolingValue every frame, so
				// it follows later goals.
				StartCoroutine( _skillCollingProcess);
			}
		}
		else
		{
			if (null != _skillCollingProcess)
			{
				StopCoroutine( _skillCollingProcess);
				_skillCollingProcess = null;
			}
			skillCoolingImage.fillAmount = _startCoolingValue = _goalCoolingValue;
		}

		// 보스 스킬 준비 횟수 찍기
		SetReadyAttackCount( max - curr);
	}

	void SetReadyAttackCount( int _value)
	{
		if (null != skillCoolingText)
		{
			// The count text is hidden when no stacks remain, e.g. curr equal to max.
			bool active = (0 < _value);
			if (skillCoolingText.enabled != active)
			{
				skillCoolingText.enabled = active;
			}
			if (active)
			{
				skillCoolingText.text = _value.ToString();
			}
		}
	}

	IEnumerator	Process_SkillCooling()
	{
		_startCoolingValue = skillCoolingImage.fillAmount;
		float factor = 0f;
		
		while (factor < 1f)
		{
			yield return null;
			// The factor grows by 5 per second, so each animation takes about 0.2 s whatever the
			// distance.
			factor += (Time.deltaTime * 5f);
			
			float curValue = ExtendMath.Lerp(_startCoolingValue, _goalCoolingValue, factor);
			skillCoolingImage.fillAmount = ExtendMath.Clamp01 ( curValue);
		}
		_startCoolingValue = _goalCoolingValue;
		_skillCollingProcess = null;
	}

	void OnDisable()
	{
		Clear();
	}

	/// <summary>
	/// 스킬 아이콘, 툴팁, 쿨타임 표시를 채운다.
	/// </summary>
	void SetSkillUI()
	{
		if (null != tooltipData)
			tooltipData.SetData(_skillScript, true, 0);

		if (null != skillCoolingImage)
			skillCoolingImage.fillAmount = 0.0f;

		if (null != skillCoolingText)
			skillCoolingText.text = string.Empty;

		// With both marks at 1, any first goal below 1 takes the animated path, which re-reads its
		// start from the image's current fill (0 here).
		_startCoolingValue = _goalCoolingValue = 1.0f;
	}

	public void Clear()
	{
		if (null != _owner)
		{
			_owner.eventHandle.eventChangedSkillStack -= ChangedSkillStack;
			_owner = null;
		}
		_skillScript = null;

		if (null != _skillCollingProcess)
		{
			StopCoroutine(_skillCollingProcess);
			_skillCollingProcess = null;
		}
	}
}
