using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row type for a received friend request; all its fields come from FriendInfo.
/// </summary>
public class MyFriendRequestListItem : FriendInfo
{    
}
