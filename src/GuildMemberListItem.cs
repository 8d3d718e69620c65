/*
 * A guild member row with visit and battle buttons. The edit action copies the row's member fields
 * into the member editor's shared data, then asks GuildMgr to open that sub-window.
 */
using UnityEngine;
using UnityEngine.UI;
using GDSM = GameDataSheetManager;

public class GuildMemberListItem : GuildMemberUI {

	public Button	visitBtn;
	public Button	battleBtn;
	public GameObject attendanceObj;

	#region Init
	void SetInteractable(bool _interactable)
	{
		if (null != visitBtn) {
			visitBtn.interactable = _interactable;
		}

		if (null != battleBtn) {
			battleBtn.interactable = _interactable;
		}
	}
	#endregion

	/// <summary>
	/// Opens the member editor on this row's member.
	/// </summary>
	public void OnClickEdit()
	{
		// This must run before the open call, so the editor finds this member's data when it
		// opens.
		GuildSub_EditGuildMember.data.SetData(serialID, level, heroID, nickName, memberGrade);
		GuildMgr.Instance.OpenGuildSubWindow(EGuildSubWinType.EditGulidMember);
	}
}
