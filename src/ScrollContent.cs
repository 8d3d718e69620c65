using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 스크롤 목록의 내용(content) : 항목 수만큼 itemPrefab 인스턴스를 자신 아래에 두고
/// 각 인스턴스를 eventItemUpdate(항목 번호, 인스턴스) 로 채운다.
/// 항목 i 는 언제나 인스턴스 i 가 보여 준다. 남는 인스턴스는 지우지 않고 숨긴다.
/// </summary>
public class ScrollContent<T> : MonoBehaviour where T : Component
{
	public GameObject		itemPrefab;
	public Vector2			itemSize		= new Vector2(100.0f, 100.0f);	// 항목 하나가 차지하는 크기 (간격 포함)
	public int				lineCount		= 1;							// 한 줄에 놓이는 항목 수
	public bool				isHorizontal	= false;						// 가로 스크롤

	public Action<int, T>	eventItemUpdate;

	private readonly List<T> _instanceList	= new List<T>();
	private RectTransform	_contentTransform;

	public int				itemCount		{ get; private set; }

	public RectTransform	contentTransform
	{
		get
		{
			if (null == _contentTransform)
			{
				_contentTransform = GetComponent<RectTransform>();
			}
			return _contentTransform;
		}
	}

	// 지금 항목 수 그대로 다시 채운다 (정렬, 표시 상태가 바뀌었을 때)
	public void TryListUpdate()
	{
		TryListUpdate(itemCount, false);
	}

	public void TryListUpdate(int _item_count, bool _is_reset_position = true)
	{
		itemCount = Math.Max(0, _item_count);

		if (_instanceList.Count < itemCount)
		{
			CreateItemInstanceList(itemCount - _instanceList.Count);
		}

		for (int i = 0, count = _instanceList.Count; i < count; ++i)
		{
			UIMgr.SetActive(_instanceList[i].gameObject, i < itemCount);
		}

		UpdateContentSize();

		if (_is_reset_position)
		{
			SetContentPosition(0);
		}

		if (null != eventItemUpdate)
		{
			for (int i = 0; i < itemCount && i < _instanceList.Count; ++i)
			{
				eventItemUpdate(i, _instanceList[i]);
			}
		}
	}

	// 인스턴스를 지금 항목 수만큼 미리 만들어 둔다
	public void PreInit()
	{
		if (_instanceList.Count < itemCount)
		{
			CreateItemInstanceList(itemCount - _instanceList.Count);
		}
	}

	// 항목을 모두 비운다 (인스턴스는 숨겨 두고 다시 쓴다)
	public void Reset()
	{
		itemCount = 0;
		for (int i = 0, count = _instanceList.Count; i < count; ++i)
		{
			UIMgr.SetActive(_instanceList[i].gameObject, false);
		}
		UpdateContentSize();
		SetContentPosition(0);
	}

	public void UpdateContentSize()
	{
		if (null != contentTransform)
		{
			int lines = GetLineIndex(itemCount + Math.Max(1, lineCount) - 1);
			Vector2 size = contentTransform.sizeDelta;
			if (isHorizontal)
			{
				size.x = lines * itemSize.x;
			}
			else
			{
				size.y = lines * itemSize.y;
			}
			contentTransform.sizeDelta = size;
		}
	}

	// 항목 번호의 인스턴스. 보이지 않는 번호면 null
	public T GetInstance(int _item_index)
	{
		if (0 <= _item_index && _item_index < itemCount && _item_index < _instanceList.Count)
		{
			return _instanceList[_item_index];
		}
		return null;
	}

	// 인스턴스(또는 그 오브젝트)가 보여 주는 항목 번호. 없으면 -1
	public int GetInstanceObjectIndex(GameObject _obj)
	{
		for (int i = 0; i < itemCount && i < _instanceList.Count; ++i)
		{
			if (_instanceList[i].gameObject == _obj)
			{
				return i;
			}
		}
		return -1;
	}

	// 항목을 보이는 위치로 옮기고, 그 항목을 터치한 것처럼 선택한다
	public void SelectedItemIndex(int _item_index)
	{
		T instance = GetInstance(_item_index);
		if (null != instance)
		{
			SetContentPosition(GetLineIndex(_item_index));

			TouchSlotUI touch_slot = instance.GetComponent<TouchSlotUI>();
			if (null != touch_slot)
			{
				touch_slot.OnPointerClick(new PointerEventData(EventSystem.current));
			}
		}
	}

	private int GetLineIndex(int _item_index)
	{
		return _item_index / Math.Max(1, lineCount);
	}

	private void SetContentPosition(int _line_index)
	{
		if (null != contentTransform)
		{
			contentTransform.anchoredPosition = isHorizontal
				? new Vector2(-_line_index * itemSize.x, 0.0f)
				: new Vector2(0.0f, _line_index * itemSize.y);
		}
	}

	private void CreateItemInstanceList(int _create_count)
	{
		for (int i = 0; i < _create_count; ++i)
		{
			T instance = CreateItemInstance(_instanceList.Count);
			if (null == instance)
			{
				// 프리팹이 없거나 컴포넌트가 없으면 더 만들지 않는다
				break;
			}
			_instanceList.Add(instance);
		}
	}

	private T CreateItemInstance(int _index)
	{
		if (null == itemPrefab)
		{
			return null;
		}

		GameObject obj = GameObject.Instantiate(itemPrefab) as GameObject;
		if (null != obj)
		{
			T instance = obj.GetComponent<T>();
			if (null != instance)
			{
				int line = GetLineIndex(_index);
				int column = _index - line * Math.Max(1, lineCount);

				obj.transform.SetParent(transform, false);
				obj.transform.localScale = Vector3.one;

				RectTransform rectTransform = obj.GetComponent<RectTransform>();
				if (null != rectTransform)
				{
					rectTransform.anchoredPosition = isHorizontal
						? new Vector2(line * itemSize.x, -column * itemSize.y)
						: new Vector2(column * itemSize.x, -line * itemSize.y);
				}
				return instance;
			}

			if (Debug.isDebugBuild)
			{
				Debug.LogError("Not found component : " + typeof(T).ToString());
			}
			GameObject.Destroy(obj);
		}
		return null;
	}
}
