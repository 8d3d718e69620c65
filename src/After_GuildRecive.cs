using UnityEngine;
using UnityEngine.UI;

public partial class After_GuildRecive : MonoBehaviour
{
	public Text									reciveCountText;
	public GameObject							allCancleBtn;
	public ScrollContent_GuildMemberListItem	scrollContent;
	public GameObject							emptyMessageObj;

	private void								SetActiveCancleBtn()
	{
		if(null != allCancleBtn)
		{
			// The cancel-all button uses the accept-join authority check.
			UIMgr.SetActive(allCancleBtn, Helper_Guild.HasAuthority_AcceptJoin());
		}
	}

	private void								SetActiveEmptyMsg(bool _active)
	{
		if(null != emptyMessageObj)
		{
			UIMgr.SetActive(emptyMessageObj, _active);
		}
	}

	/// <summary>
	/// Only removes the handler here; adding it must happen elsewhere.
	/// </summary>
	private void 								OnDisable()
	{
		GuildMgr.eventChangedJoinRequestList	-= OnChangedJoinRequestList;
	}

	private void								Awake()
	{
		if(null != scrollContent)
		{
			scrollContent.eventItemUpdate		= OnScrollUpdateListItem;
		}
	}
}
