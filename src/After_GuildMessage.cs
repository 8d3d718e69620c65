/*
 * Drives the guild message board. Init passes the post count and the has-more flag from GuildMgr's
 * postHandler to ScrollContent_GuildMessage, which fills each item through OnScrollUpdateListItem.
 * OnEnable draws the cached posts, subscribes, then requests the posts, so the reply redraws the
 * board through the change event.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class After_GuildMessage : MonoBehaviour
{
	public InputField							inputMessage;

	public ScrollContent_GuildMessage			messageScrollContent;

	/// <summary>
	/// The message board, oldest at the top, with the "more" row while older posts remain.
	/// </summary>
	private void								Init()
	{
		GuildPostHandler postHandler			= GuildMgr.Instance.postHandler;
		if(null != messageScrollContent)
		{
			messageScrollContent.TryListUpdate(postHandler.Count(GuildLogTypeCL.Post), postHandler.HasMore(GuildLogTypeCL.Post));
		}
	}

	private void								OnChangedGuildPostList()
	{
		Init();
	}

	private void								OnScrollUpdateListItem(int _item_index, GuildMessageListItem _instance)
	{
		// Index 0 is the first shown message item in ScrollContent_GuildMessage's order.
		GuildPostInfo postInfo					= GuildMgr.Instance.postHandler.GetPostInfo(GuildLogTypeCL.Post, _item_index);
		if(null != postInfo)
		{
			_instance.Init(postInfo);
		}
	}

	private void 								OnEnable()
	{
		Init();

		GuildMgr.eventChangedGuildPostList		+= OnChangedGuildPostList;
		GuildMgr.Instance.TryGuildLogList(GuildLogTypeCL.Post);
	}

	/// <summary>
	/// Posts the message typed; an empty one is not sent.
	/// </summary>
	public void									OnClickWrite()
	{
		// Whitespace-only text counts as empty and stays in the field.
		if(null != inputMessage && false == string.IsNullOrWhiteSpace(inputMessage.text))
		{
			GuildMgr.Instance.TryGuildPostWrite(inputMessage.text);
			inputMessage.text					= string.Empty;
		}
	}

	private void								OnDisable()
	{
		GuildMgr.eventChangedGuildPostList		-= OnChangedGuildPostList;
	}

	private void								Awake()
	{
		if(null != messageScrollContent)
		{
			messageScrollContent.eventItemUpdate= OnScrollUpdateListItem;
		}
	}
}
