/*
 * Shows the chat lines of one filter as a vertical stack of element groups under a content
 * transform and keeps the content height fitting them. InitChatList loads what ChatDataMgr holds
 * for the filter. While the list is enabled, push and release events from ChatDataMgr add or
 * remove groups only for the current filter, and a clear event wipes the list whatever it shows.
 * Each group is placed right below the one before it, and UpdateContentSize then sets the content
 * height from the last group; a derived class can extend that step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public partial class ChatListUI : MonoBehaviour
{
	public RectTransform contentTransform = null;
	public float offsetBottom = 15;
	public float lineSpacing = 5;

	/// <summary>
	/// Groups in display order, top first; AlignLine and UpdateContentSize rely on this order.
	/// </summary>
	private readonly List<ChatElementGroupUI> _elementGroupList = new List<ChatElementGroupUI>();
	/// <summary>
	/// Push and release events are acted on only when their filter equals this; ClearChatList
	/// resets it to Unknown.
	/// </summary>
	private ChatFilterType _curFilterType = ChatFilterType.Unknown;

	public void ClearChatList()
	{
		this.ClearElementGroup();
		_curFilterType = ChatFilterType.Unknown;
	}

	/// <summary>
	/// Shows the lines the filter holds so far; later lines of the filter arrive by event.
	/// </summary>
	public void InitChatList(ChatFilterType _type)
	{
		_curFilterType = _type;

		List<ChatData> list = ChatDataMgr.Instance.GetChatDataList(_type);
		for (int i = 0; i < list.Count; ++i)
		{
			AddElementGroup(list[i]);
		}
		// Resized once after all lines are added, since AddElementGroup places groups but does not
		// resize.
		this.UpdateContentSize();
	}

	#region Function - Element Group
	private void AddElementGroup(ChatData _data)
	{
		// Without a content transform the groups go under this object and take its width.
		Transform parent = (null != contentTransform) ? contentTransform : transform;
		ChatElementGroupUI groupUI = ChatElementGroupUI.Make(parent);
		// If Make gives nothing, the line is simply not listed.
		if (null == groupUI)
		{
			return;
		}

		float maxWidth = (null != contentTransform) ? contentTransform.rect.width : GetComponent<RectTransform>().rect.width;
		groupUI.Init(_data, maxWidth, true);
		_elementGroupList.Add(groupUI);
		// Only the new last group is placed: it goes below the previous one, so earlier groups
		// need no move.
		AlignLine(_elementGroupList.Count - 1);
	}

	private void ReleaseElementGroup(ChatData _data)
	{
		// Matched by reference to the same ChatData object; no match does nothing.
		int index = _elementGroupList.FindIndex(_group => _group.chatData == _data);
		if (0 <= index)
		{
			ChatElementGroupUI groupUI = _elementGroupList[index];
			_elementGroupList.RemoveAt(index);
			groupUI.Clear();
			Destroy(groupUI.gameObject);
		}
	}

	private void ClearElementGroup()
	{
		for (int i = 0; i < _elementGroupList.Count; ++i)
		{
			_elementGroupList[i].Clear();
			Destroy(_elementGroupList[i].gameObject);
		}
		_elementGroupList.Clear();
		this.UpdateContentSize();
	}
	#endregion Function - Element Group
	#region Function - Event Messages

	private void OnEnable()
	{
		ChatDataMgr.eventPushChatData += OnEvent_PushChatData;
		ChatDataMgr.eventReleaseChatData += OnEvent_ReleaseChatData;
		ChatDataMgr.eventClearChatData += OnEvent_ClearChatData;
	}

	private void OnDisable()
	{
		ChatDataMgr.eventPushChatData -= OnEvent_PushChatData;
		ChatDataMgr.eventReleaseChatData -= OnEvent_ReleaseChatData;
		ChatDataMgr.eventClearChatData -= OnEvent_ClearChatData;
	}
	#endregion Function - Event Messages

	#region Function - On Cb Event
	private void OnEvent_PushChatData(ChatFilterType _type, ChatData _data)
	{
		if (_curFilterType == _type)
		{
			AddElementGroup(_data);
			this.UpdateContentSize();
		}
	}

	private void OnEvent_ReleaseChatData(ChatFilterType _type, ChatData _data, bool _is_align)
	{
		if (_curFilterType == _type)
		{
			ReleaseElementGroup(_data);

			// Without a realign the groups below keep their positions, leaving the removed group's
			// space empty, and the content height stays as it was.
			if (_is_align)
			{
				this.Align();
			}
		}
	}

	private void OnEvent_ClearChatData()
	{
		this.ClearElementGroup();
	}
	#endregion Function - On Cb Event

	#region Function - Align
	private void Align()
	{
		if (null != _elementGroupList)
		{
			int listCount = _elementGroupList.Count;
			for (int i = 0; i < listCount; ++i)
			{
				AlignLine(i);
			}

			this.UpdateContentSize();
		}
	}

	private void AlignLine(int _index)
	{
		if (null == _elementGroupList)
		{
			return;
		}

		int listCount = _elementGroupList.Count;
		if (_index < 0 || _index >= listCount)
		{
			return;
		}

		ChatElementGroupUI elementGroupUI = _elementGroupList[_index];
		if (null == elementGroupUI)
		{
			return;
		}

		int prevIndex = _index - 1;
		if (0 <= prevIndex)
		{
			ChatElementGroupUI prevElementGroupUI = _elementGroupList[prevIndex];
			// A null previous group leaves this one where it is.
			if (null == prevElementGroupUI)
			{
				return;
			}

			Vector2 pos = prevElementGroupUI.groupTransform.anchoredPosition;
			// A previous group at y -40 that is 30 high, with spacing 5, puts this one at y -75;
			// lower lines have more negative y.
			pos.y -= (prevElementGroupUI.groupTransform.sizeDelta.y + lineSpacing);
			elementGroupUI.groupTransform.anchoredPosition = pos;
		}
		else
		{
			elementGroupUI.groupTransform.anchoredPosition = Vector2.zero;
		}
	}

	private ChatElementGroupUI GetLastElementGroupUI()
	{
		if (null != _elementGroupList)
		{
			int lastIndex = (_elementGroupList.Count - 1);
			if (0 <= lastIndex)
			{
				return _elementGroupList[lastIndex];
			}
		}
		return null;
	}

	/// <summary>
	/// Virtual: ChatGMNoticeUI runs this and then resizes a second panel from the new height.
	/// </summary>
	protected virtual void UpdateContentSize()
	{
		if (null != this.contentTransform)
		{
			Vector2 sizeDelta = this.contentTransform.sizeDelta;
			ChatElementGroupUI groupUI = GetLastElementGroupUI();
			if (null != groupUI)
			{
				Vector2 pos = groupUI.groupTransform.anchoredPosition;
				Vector2 size = groupUI.groupTransform.sizeDelta;
				// A last group at y -75 that is 30 high, with a bottom offset of 15, gives a
				// content height of 120.
				sizeDelta.y = (Mathf.Abs(pos.y) + size.y) + (this.offsetBottom);
				contentTransform.sizeDelta = sizeDelta;
			}
			else
			{
				// With no groups the height becomes 1 rather than 0.
				sizeDelta.y = 1.0f;
				contentTransform.sizeDelta = sizeDelta;
			}
		}
	}
	#endregion Function - Align
}
