/*
 * Sent-request row: FriendInfo's display only, no buttons.
 */
using UnityEngine;
using UnityEngine.UI;


public class WaitFriendRequestListItem : FriendInfo
{    
}
