using System.Collections;
using UnityEngine;

public partial class SubWindow_ActorAwake : SubWindow
{
	public LobbyAwakeSkillSlot awakeSkillSlot;
	public LocalizeString descText;
	public UIAssetIcon[] lockImageArray;
	public string bgName = "BG_ArousalSkill_Lock_";

	private GameObject _parentObj;

	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.actorAwake;
	}
	
	protected override void InitWindow()
	{
		// Requires awakeSkillSlot to be assigned and parented; the parent is toggled with the
		// window.
		_parentObj = awakeSkillSlot.transform.parent.gameObject;
	}

	protected override IEnumerator OnProcess_Open()
	{				
		// Init runs before the parent is shown, so the slot is filled before it becomes visible.
		Init();
		
		SetActiveParent(true);
		yield return null;
	}
	
	protected override IEnumerator OnProcess_Close()
	{
		SetActiveParent(false);
		yield return null;
	}

	void SetActiveParent(bool _active)
	{
		if (null != _parentObj)
		{
			_parentObj.SetActive(_active);
		}
	}	
}
