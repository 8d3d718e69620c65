/*
 * Pooled list of guild message items. TryListUpdate grows the pool to the needed count, shows only
 * the last items and hands them data indices through eventItemUpdate. It then stacks the items
 * top-down under an optional "more" row. The pool never shrinks, and surplus items at its front
 * are hidden. SetActiveMessage must run before Align, which lays out only active items.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollContent_GuildMessage : MonoBehaviour
{
	public GameObject						    itemPrefab;

	public RectTransform					    contentRectTransform;
	public RectTransform					    moreRectTransform;
	
	private RectTransform					    _scrollViewRectTransform;
    public System.Action<int, GuildMessageListItem> eventItemUpdate;
    private bool			_isMore					= false;
	
	private List<GuildMessageListItem>				_messageUIList			= new List<GuildMessageListItem>();
	
	public void										TryListUpdate(int _item_count, bool _is_more = false)
	{
		// Stored for Align, which runs at the end of this call.
		_isMore										= _is_more;
		if(IsValidMessageList())
		{
			if(_messageUIList.Count < _item_count)
			{
				int lengthToAdd						= _item_count - _messageUIList.Count;
				CreateItemInstance(lengthToAdd);
			}
		}
		else
		{
			CreateItemInstance(_item_count);
		}
		
		SetActiveMessage(_item_count);
		SetEventItemUpdate(_item_count);
	}
	
	private void						SetActiveMessage(int _item_count)
	{
		// Example: 5 pooled items and 3 messages give start 2, so items 2 to 4 show and items 0
		// and 1 hide.
		int start							= (_item_count < _messageUIList.Count) ? _messageUIList.Count - _item_count : 0;
		bool isActive						= false;
		for(int i = 0, count = _messageUIList.Count; i < count; ++i)
		{
			isActive						= (start <= i);

			if(null != _messageUIList[i])
			{
				UIMgr.SetActive(_messageUIList[i].gameObject, isActive);
			}
		}
	}

	private void						SetEventItemUpdate(int _item_count)                                           
	{
		int start							= (_item_count < _messageUIList.Count) ? _messageUIList.Count - _item_count : 0;
		int end								= _messageUIList.Count;
		int index							= 0;
		// Data indices restart at 0 from the first shown item, so in the example above pooled item
		// 2 gets message 0.
		for(int i = 0; i < end; ++i)
		{
			if(start <= i && null != _messageUIList[i])
			{
                if (null != eventItemUpdate)
				{
                    eventItemUpdate(index, _messageUIList[i]);
				}
				++index;
			}
		}

		Align();
	}

	private void						Align()
	{
		if(null != contentRectTransform)
		{
			Vector2 contentSize				= Vector2.zero;
			
			Vector2 pos						= Vector2.zero;
			float currentHeight				= 0;

			// more
			if(_isMore)
			{
				moreRectTransform.anchoredPosition	= Vector3.zero;
				contentSize.y				+= moreRectTransform.rect.height;
				currentHeight				+= moreRectTransform.rect.height;
			}	
			SetActiveMore(_isMore);

			// guild
			GuildMessageListItem message;
			for(int i = 0, count = _messageUIList.Count; i < count; ++i)
			{
				message						= _messageUIList[i];
				if(null != message && message.gameObject.activeSelf)
				{
					// Heights are read after eventItemUpdate has filled each item. Example: a
					// 40-high more row and three 100-high messages put the messages at -40, -140
					// and -240 and set the content height to 340.
					pos.y					= currentHeight * -1;
									
					contentSize.y			+= message.rectTransform.rect.height;
					message.rectTransform.anchoredPosition	= pos;

					currentHeight			+= message.rectTransform.rect.height;
				}
			}
			
			// content size
			contentRectTransform.sizeDelta	= contentSize;
		}
	}

	private void						SetActiveMore(bool _active)
	{
		if(null != moreRectTransform)
		{
			UIMgr.SetActive(moreRectTransform.gameObject, _active);
		}
	}

	private void						CreateItemInstance(int _create_count)
	{
		// Failed creations are skipped, so the pool can end up smaller than asked for, and
		// SetActiveMessage then shows all it has.
		for(int i = 0; i < _create_count; ++i)
		{
			GuildMessageListItem instance		= CreateItemInstance();
			if(null != instance)
				{
				_messageUIList.Add(instance);
				}
		}
	}

	private GuildMessageListItem		CreateItemInstance()
	{
		// A new item is parented under the content with zero local position and unit scale. A
		// prefab without the item component is destroyed and null is returned.
		GameObject obj						= GameObject.Instantiate(itemPrefab) as GameObject;
		if(null != obj)
		{
			GuildMessageListItem instance		= obj.GetComponent<GuildMessageListItem>();
			if(null != instance)
			{
				RectTransform rectTransform		= obj.GetComponent<RectTransform>();
				if(null != rectTransform)
				{
					rectTransform.SetParent(contentRectTransform);
					rectTransform.localPosition	= Vector3.zero;
					rectTransform.localScale	= Vector3.one;
				}
				return instance;
			}
			else
			{
				if(Debug.isDebugBuild)
				{
					Debug.LogError("Not found component : " + typeof(GuildMessageListItem).ToString());
				}
				GameObject.Destroy(obj);
			}
		}
		return null;
	}
	
	private bool						IsValidMessageList()
	{
		return null != _messageUIList && 0 < _messageUIList.Count;
	}

	private void						Awake()
	{
		if(null == _scrollViewRectTransform)
		{
			_scrollViewRectTransform	= GetComponent<RectTransform>();
		}
	}
}
