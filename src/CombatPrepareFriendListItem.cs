/*
 * One friend row of the battle friend list: it marks selection, shows a badge for system or
 * recommended friends, and on select hands its friend data to FriendDataMgr.
 */
using ProtoBuf;
using ProtoDefine;
using System;
using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;

public class CombatPrepareFriendListItem : FriendInfo
{
	public ActorSlotUI actorSlot;
	public GameObject selectImage;
	public GameObject systemFriendImage;
	public GameObject recommandFriendImage;

	public void SetActiveSelectImage(bool _active)
	{
		if (null != selectImage)
		{
			UIMgr.SetActive(selectImage, _active);
		}
	}

	/// <summary>
	/// 이 친구의 영웅을 전투에 데려간다
	/// </summary>
	public void OnClickSelect()
	{
		FriendDataMgr.Instance.SelectCombatFriend(friendData);
	}

	public void SetActiveFriendTypeImage(int _friend_type, UInt64 _friend_id)
	{
		// Both badges go off first, so a type other than System or Recommand shows none.
		CloseFriendTypeImage();

		switch((ProtoDefine.GameProtocol.FriendType)_friend_type)
		{
		case FriendType.System:
			UIMgr.SetActive(systemFriendImage, true);
			break;

		case FriendType.Recommand:
			UIMgr.SetActive(recommandFriendImage, true);
			break;
		}

	}

	void CloseFriendTypeImage()
	{
		UIMgr.SetActive(systemFriendImage, false);
		UIMgr.SetActive(recommandFriendImage, false);
	}
}
