/*
 * Received-request row: accept sends this friend's id as a one-id list, like accept-all; refuse
 * sends it alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyFriendRequestListItem : FriendInfo
{    
    public void OnClickAccept()
    {
        FriendDataMgr.Instance.TryFriendAccept(new System.Collections.Generic.List<ulong> { friendData.friendId });
    }

    public void OnClickRefuse()
    {
        FriendDataMgr.Instance.TryFriendRefuse(friendData.friendId);
    }
}
