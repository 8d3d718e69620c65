/*
 * Sub-window that shows a notice about one hero and its team marks. SetData stores the action id,
 * the hero and the unregister flag in static fields before the window opens. Opening builds both
 * texts from the action id and picks the button set.
 */
using UnityEngine;
using System.Collections;

public partial class SubWindow_BattleTeam : SubWindow
{
	public LocalizeString titleText;
	public LocalizeString descText;
	public ActorSlotUI actorSlot;
	public TeamGroupUI teamIconGroup;

	public GameObject onlyOkBtn;
	public GameObject ok_cancelBtn;

	/// <summary>
	/// These are static so SetData can run before the window opens, and the last call wins.
	/// </summary>
	static int _actionID = 0;
	static bool _isUnregisteTeam;
	static ActorData _actorData;

	public static void SetData(int _action_id, ActorData _actor_data, bool _is_unregiste_team = false)
	{
		_actionID = _action_id;
		_actorData = _actor_data;
		_isUnregisteTeam = _is_unregiste_team;
	}

	protected override SubWindowType GetWindowType ()
	{
		return SubWindowType.battleTeam;
	}

	protected override void InitWindow ()
	{
	}

	protected override IEnumerator OnProcess_Open ()
	{
		Init();
        yield return null;
	}

	protected override IEnumerator OnProcess_Close ()
	{
		yield return null;
	}

	void SetActiveButton(bool _is_only_ok)
	{
		UIMgr.SetActive(onlyOkBtn, _is_only_ok);
		UIMgr.SetActive(ok_cancelBtn, !_is_only_ok);
	}

	/// <summary>
	/// The notice of the action (ActionCode, text "msgbox_&lt;code&gt;") about a team member: the hero
	/// with its team marks; taking it out of its team asks for confirmation.
	/// </summary>
	void Init()
	{
		if (null != titleText)
			titleText.SetLocaleKey("msgbox_" + _actionID.ToString() + "_title");

		if (null != descText)
			descText.SetLocaleKey("msgbox_" + _actionID.ToString());

		if (null != actorSlot)
			actorSlot.Init(_actorData);

		if (null != teamIconGroup)
			teamIconGroup.InitTeamGroup(_actorData);

		// The unregister case shows OK and cancel; every other case shows OK alone.
		SetActiveButton(!_isUnregisteTeam);
	}
}
