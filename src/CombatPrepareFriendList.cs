/*
 * Lists friends to bring into battle in a scroll view, marking each friend's type and the selected
 * one. Enabling subscribes to FriendDataMgr's selection and list-change events and asks the
 * manager for the friend list. Each event rebuilds the view from the manager's current list, and
 * the scroll content calls back for each visible row.
 */
using ProtoBuf;
using ProtoDefine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CombatPrepareFriendList : MonoBehaviour
{
	public GameObject emptyTextObject;
	public RotationArrowUpDown arrowRotationUI;
	public ScrollContent_CombatPrepareFriendListItem scrollContent = null;

	/// <summary>
	/// List taken from the manager on each change; the row callbacks index into it.
	/// </summary>
	List<FriendData> _friendDataList;

	#region Function - Private
	void SetActiveArrow()
	{
		if (null != arrowRotationUI)
		{
			arrowRotationUI.SetRotationArrow();
		}
	}
	#endregion Function - Private

	#region Function - Event Messages
	void OnSelectedCombatFriend()
	{
		ChangedFriendList();
	}

	void OnChangedCombatFriendList()
	{
		ChangedFriendList();
	}

	void OnEnable()
	{
		FriendDataMgr.eventSelectedCombatFriend += OnSelectedCombatFriend;
		FriendDataMgr.eventChangedCombatFriendList += OnChangedCombatFriendList;
		FriendDataMgr.Instance.TryFriendList();
	}

	void OnDisable()
	{
		FriendDataMgr.eventSelectedCombatFriend -= OnSelectedCombatFriend;
		FriendDataMgr.eventChangedCombatFriendList -= OnChangedCombatFriendList;
	}
	#endregion Function - Event Messages

	#region Function - Monobehaviour
	void Awake()
	{
		if (null != scrollContent)
		{
			scrollContent.eventItemUpdate = OnScrollUpdateCombatFriendListItem;
		}
	}
	#endregion Function - Monobehaviour

	/// <summary>
	/// 친구 목록으로 다시 채운다. 친구가 없으면 빈 목록 안내를 보인다.
	/// </summary>
	void ChangedFriendList()
	{
		_friendDataList = FriendDataMgr.Instance.friendList;
		int count = (null != _friendDataList) ? _friendDataList.Count : 0;

		// A null or empty list shows the empty-list text.
		UIMgr.SetActive(emptyTextObject, 0 == count);
		SetActiveArrow();

		if (null != scrollContent)
			scrollContent.TryListUpdate(count);
	}

	void OnScrollUpdateCombatFriendListItem(int _index, CombatPrepareFriendListItem _item)
	{
		if (null == _item || null == _friendDataList || _index < 0 || _index >= _friendDataList.Count)
			return;

		FriendData data = _friendDataList[_index];
		_item.Init(data);
		_item.SetActiveFriendTypeImage(data.friendType, data.friendId);
		// Only the row whose friend id equals the selected combat friend's id shows the select
		// mark.
		_item.SetActiveSelectImage(data.friendId == FriendDataMgr.Instance.selectedCombatFriend.friendId);
	}
}
