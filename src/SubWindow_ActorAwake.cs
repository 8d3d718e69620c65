/*
 * Sub window showing the awake skill of the selected actor, with lock images for the awakening
 * levels not yet reached. InitWindow caches the skill slot's parent object, which opening shows
 * and closing hides.
 */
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
		// Needs awakeSkillSlot assigned; its parent is the object SetActiveParent toggles.
		_parentObj = awakeSkillSlot.transform.parent.gameObject;
	}

	protected override IEnumerator OnProcess_Open()
	{				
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

	/// <summary>
	/// The awake skill the selected hero's newest awakening opened; the levels still ahead show
	/// their lock images.
	/// </summary>
	void Init()
	{
		ActorData actor_data = ActorDataMgr.Instance.selectedActorData;
		if (null == actor_data || null == actor_data.actorScript)
			return;

		GDS_ClientDefine.GDS_Skill skill = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Skill>(Helper_Actor.GetAwakeSkillID(actor_data.actorScript, actor_data.awakenLevel));
		// The slot index is awakenLevel - 1, so awakening level 1 uses index 0.
		if (null != awakeSkillSlot)
			awakeSkillSlot.Init(actor_data.awakenLevel - 1, skill, 0, false, false);

		if (null != descText && null != skill)
			descText.SetLocaleKey(string.Format("{0}_tooltip", skill.InName));

		if (null != lockImageArray)
		{
			for (int i = 0; i < lockImageArray.Length; i++)
			{
				if (null == lockImageArray[i])
					continue;

				// Image i stands for level i + 1 and is locked while awakenLevel <= i: with
				// awakenLevel 2, images 0 and 1 hide and image 2 shows, loading bgName + "3".
				bool is_lock = (actor_data.awakenLevel <= i);
				UIMgr.SetActive(lockImageArray[i].gameObject, is_lock);
				if (is_lock)
					lockImageArray[i].LoadImage(bgName + (i + 1).ToString(), true);
			}
		}
	}
}
