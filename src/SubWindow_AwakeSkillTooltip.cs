/*
 * Sub-window that shows a tooltip for an awake skill beside the slot that was released. The caller
 * fills the static data before opening. Opening fills the tooltip with the skill and whether its
 * grade can still rise, then places it next to the target using the target's offsets.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;

public partial class SubWindow_AwakeSkillTooltip : SubWindow
{
	/// <summary>
	/// Gap in UI units between the target and the tooltip, added to the target's own offset.
	/// </summary>
	private const float TOOLTIP_OFFSET = 30f;
	public struct AwakeSkillTooltipData
	{
		public int index;
		public GDS_ClientDefine.GDS_Skill skillScript;
		public int awakeGrade;
		public Vector2 offSet;
		public TooltipTargetUI_AwakeSkill target;

		public void SetData(GDS_ClientDefine.GDS_Skill _script, int _awake_grade, Vector2 _Offset, TooltipTargetUI_AwakeSkill _target, int _index)
		{
			skillScript = _script;
			awakeGrade = _awake_grade;
			offSet = _Offset;
			target = _target;
			index = _index;
		}
	}

	/// <summary>
	/// The shared static payload that opening reads, so it must be set before the window opens.
	/// </summary>
	public static AwakeSkillTooltipData data;

	public TooltipUI_SkillClose tooltip;

	RectTransform _tooltipRectTransform;
	protected override SubWindowType GetWindowType ()
	{
		return SubWindowType.awakeSkillTooltip;
	}
	
	protected override void InitWindow ()
	{
		if(null != tooltip)
		{
			_tooltipRectTransform = tooltip.GetComponent<RectTransform>();
		}
	}
	
	protected override IEnumerator OnProcess_Open ()
	{
		if(null!=tooltip)
		{
			// Grades below 5 count as upgradable, and 5 or above do not.
			bool isUpgrade = data.awakeGrade < 5; // 각성 is max 5
			tooltip.SetData(data.skillScript, isUpgrade);
		}
		
		SetFixPosition();
		
		yield return null;
	}
	
	protected override IEnumerator OnProcess_Close ()
	{
		yield return null;
	}
	
	private Vector2 GetAlignPos(TooltipAlignType _align_type, Vector2 _default_pos, Vector2 _tooltip_size, TooltipTargetUI_AwakeSkill _target)
	{
		Vector2 firstPos = _default_pos;
		
		if((_align_type & TooltipAlignType.Left) != 0)
		{
			// Left alignment shifts by the full width plus both gaps so the tooltip's right edge
			// sits beside the target. For example, width 200 and target offset 10 give x − 240.
			firstPos.x -= (_tooltip_size.x + TOOLTIP_OFFSET + _target.tooltipOffset.x);
		}
		else
		{
			firstPos.x += (TOOLTIP_OFFSET + _target.tooltipOffset.x);
		}
		
		if((_align_type & TooltipAlignType.Top) != 0)
		{
			// Top moves down by the target's y offset, and bottom moves up by it.
			firstPos.y -= _target.tooltipOffset.y;
		}
		else
		{
			firstPos.y += (_target.tooltipOffset.y);
		}
		
		return firstPos;
	}

	/// <summary>
	/// Places the tooltip beside its target: to the left of a target on the right half (x offset
	/// above 0), above a target on the lower half.
	/// </summary>
	private void SetFixPosition()
	{
		if(null == _tooltipRectTransform || null == data.target)
		{
			return;
		}

		// An x of exactly 0 counts as right, and a y of exactly 0 counts as top.
		TooltipAlignType align_type = (0 < data.offSet.x) ? TooltipAlignType.Left : TooltipAlignType.Right;
		align_type |= (data.offSet.y < 0) ? TooltipAlignType.Bottom : TooltipAlignType.Top;

		// sizeDelta is used as the tooltip's size.
		_tooltipRectTransform.anchoredPosition = GetAlignPos(align_type, data.offSet, _tooltipRectTransform.sizeDelta, data.target);
	}
}
