/*
 * Asks the player to confirm a friend request to the player held in the static info, which must be
 * set before opening; isVisit chooses which of the two button objects shows. The request goes
 * through FriendDataMgr, and the window closes when that manager reports a changed sent-friend
 * list.
 */
using System.Collections;
using ProtoDefine;
using UnityEngine;


public class SubWindow_FriendRequestInfo : SubWindow
{
    /// <summary>
    /// Holds the request target and a visit flag; SetData and Clear called on the static field
    /// change that field in place.
    /// </summary>
    public struct RequestInfo
    {
        public FriendData friendData;
        public bool isVisit;

        public void SetData(FriendData _friend_data, bool _isVisit)
        {
            friendData = _friend_data;
            isVisit = _isVisit;
        }

        public void Clear()
        {
            friendData.Clear();
            isVisit = false;
        }
    }

    public FriendInfo friendInfo;
    public LocalizeString descText;
    public GameObject btnType1;
    public GameObject btnType2;

    /// <summary>
    /// Static, so the caller fills it before opening; OnProcess_Close clears it.
    /// </summary>
    public static RequestInfo info;

    protected override SubWindowType GetWindowType() { return SubWindowType.friendRequestInfo; }

    protected override void InitWindow()
    {
    }

    protected override IEnumerator OnProcess_Open()
    {
        if (null != friendInfo)
        {
            friendInfo.Init(info.friendData);
        }

        if (null != descText)
        {
            descText.SetLocaleKey("ui_friend_request_battle_desc", info.friendData.nickName);
        }

        // Both objects are needed; if either is missing, neither is switched.
        if (null != btnType1 && null != btnType2)
        {
            UIMgr.SetActive(btnType1, !info.isVisit);
            UIMgr.SetActive(btnType2, info.isVisit);
        }

        FriendDataMgr.eventChangedSendFriendList += OnChangedSendFriendList;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        info.Clear();
        FriendDataMgr.eventChangedSendFriendList -= OnChangedSendFriendList;

        yield return null;
    }

    private void OnChangedSendFriendList()
    {
        CloseWindow();
    }

    public void OnClickRequest()
    {
        FriendDataMgr.Instance.TryFriendRequest(info.friendData.friendId, info.friendData.nickName);
    }
}
