using UnityEngine;
using UnityEngine.EventSystems;

public partial class TooltipTargetUI_AwakeSkill : MonoBehaviour, IPointerUpHandler
{
	/// <summary>
	/// Extra gap added by the awake-skill tooltip to its fixed spacing when placing itself next to
	/// this target.
	/// </summary>
	public Vector2 tooltipOffset;
	public DefineSound.UI.UISoundType soundType;
	public int index{get;set;}
	public int awakeGrade{get;set;}

	public GDS_ClientDefine.GDS_Skill skillScript{get;set;}

	/// <summary>
	/// Releasing the slot opens the awake skill tooltip with this slot's skill.
	/// </summary>
	public void OnPointerUp(PointerEventData eventData)
	{
		if (null == skillScript) return;

		SubWindow_AwakeSkillTooltip.data.SetData(skillScript, awakeGrade, tooltipOffset, this, index);
		UIMgr.OpenSubWindow(SubWindowType.awakeSkillTooltip);
	}

}
