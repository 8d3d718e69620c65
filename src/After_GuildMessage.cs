using UnityEngine;
using UnityEngine.UI;

public partial class After_GuildMessage : MonoBehaviour
{
	public InputField							inputMessage;

	public ScrollContent_GuildMessage			messageScrollContent;

	private void 								OnEnable()
	{
		Init();

		GuildMgr.eventChangedGuildPostList		+= OnChangedGuildPostList;
	}

	private void								OnDisable()
	{
		GuildMgr.eventChangedGuildPostList		-= OnChangedGuildPostList;
	}

	/// <summary>
	/// The item callback is set once in Awake, ahead of the first list update.
	/// </summary>
	private void								Awake()
	{
		if(null != messageScrollContent)
		{
			messageScrollContent.eventItemUpdate= OnScrollUpdateListItem;
		}
	}
}
