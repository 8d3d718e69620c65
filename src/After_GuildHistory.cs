/*
 * Shows the guild's system log in a pooled scroll list, with a "more" row placed under the last
 * entry while the post handler reports older entries. OnEnable draws the cached log, subscribes to
 * list changes and then requests the log, so the reply redraws through OnChangedGuildPostList.
 * Init reads the counts from GuildMgr's postHandler, and OnScrollUpdateListItem reads each item
 * from it.
 */
using UnityEngine;

public partial class After_GuildHistory : MonoBehaviour
{
	public RectTransform							moreRectTransform;	
	public ScrollContent_GuildHistoryListItem		scrollContent;
	/// <summary>
	/// Content height right after the "more" row was last added. AlignMore compares against it so
	/// that the row's height is added only once per content size.
	/// </summary>
	private float									_defaultContentHeight		= 0;
	/// <summary>
	/// Example: with content 500 high and a 60-high row, the row goes to y = -500 and the content
	/// grows to 560, which is stored. A second call sees 560 and changes nothing.
	/// </summary>
	private void								AlignMore()
	{
		if(null != scrollContent && null != moreRectTransform)
		{
			SetActiveMore(true);
			Vector2 contentSize					= scrollContent.contentTransform.sizeDelta;
			if(_defaultContentHeight != contentSize.y)
			{
				Vector2 position				= Vector2.zero;
				position.y						= contentSize.y * -1;
				moreRectTransform.anchoredPosition	= position;

				contentSize.y					+= moreRectTransform.rect.height;
				scrollContent.contentTransform.sizeDelta	= contentSize;

				_defaultContentHeight			= contentSize.y;
				
			}
		}
	}

	private void								SetActiveMore(bool _active)
	{
		UIMgr.SetActive(moreRectTransform.gameObject, _active);
	}

	/// <summary>
	/// The system log, newest first, with the "more" row while older entries remain.
	/// </summary>
	private void								Init()
	{
		GuildPostHandler postHandler			= GuildMgr.Instance.postHandler;
		if(null != scrollContent)
		{
			scrollContent.TryListUpdate(postHandler.Count(GuildLogTypeCL.System));
		}

		if(postHandler.HasMore(GuildLogTypeCL.System))
		{
			AlignMore();
		}
		else if(null != moreRectTransform)
		{
			SetActiveMore(false);
		}
	}

	private void								OnChangedGuildPostList()
	{
		Init();
	}

	private void								OnScrollUpdateListItem(int _item_index, GuildHistoryListItem _instance)
	{
		GuildPostInfo postInfo					= GuildMgr.Instance.postHandler.GetPostInfo(GuildLogTypeCL.System, _item_index, true);
		if(null != postInfo)
		{
			_instance.Init(postInfo);
		}
	}

	private void 								OnEnable()
	{
		Init();
		GuildMgr.eventChangedGuildPostList		+= OnChangedGuildPostList;
		GuildMgr.Instance.TryGuildLogList(GuildLogTypeCL.System);
	}

	private void 								OnDisable()
	{
		GuildMgr.eventChangedGuildPostList		-= OnChangedGuildPostList;
	}

	private void								Awake()
	{
		if(null != scrollContent)
		{
			scrollContent.eventItemUpdate		= OnScrollUpdateListItem;
		}
	}
}
