/*
 * Recommended-player row; its button sends a request with the player's id and nickname.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommendFriendListItem : FriendInfo
{    
    public void OnClickRequest()
    {
        FriendDataMgr.Instance.TryFriendRequest(friendData.friendId, friendData.nickName);
    }
}
