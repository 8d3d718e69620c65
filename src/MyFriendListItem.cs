/*
 * Friend row that adds arena grade, score and a present button. Sending goes through the manager
 * with this friend's id. While enabled, the row listens for point-sent events and plays its
 * animation only for its own friend id. Disabling hides the animation again, so a re-enabled row
 * starts without it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyFriendListItem : FriendInfo 
{
    
    public ArenaGradeUI arenaGrade;
    public Text arenaScore;
    public Button presentBtn;
    public GameObject friendPointAni;   // friend

    /// <summary>
    /// The present button is on while today's friendship point is not yet given.
    /// </summary>
    public override void Init(FriendData _friend_data)
    {
        base.Init(_friend_data);

        if(null != arenaGrade)
        {
            arenaGrade.SetGrade(friendData.arenaGrade);
        }

        if(null != arenaScore)
        {
            arenaScore.text = friendData.arenaPoint.ToString();
        }

        if(null != presentBtn)
        {
            // Uses the same check as the send-all button in FriendListUI.
            presentBtn.interactable = FriendDataMgr.Instance.IsSendableFriendPoint(friendData);
        }
    }

    public void OnClickPresent()
    {
        // Wrapped in a one-element list, the same call that send-all makes with many ids.
        FriendDataMgr.Instance.TrySendFriendPoint(new System.Collections.Generic.List<ulong> { friendData.friendId });
    }

    void OnSendFriendPoint(ulong _firned_id)
    {
        // The event is static and every enabled row hears it, so only the matching friend's row
        // reacts.
        if (_firned_id != friendData.friendId)
            return;
        if(null != friendPointAni)
        {
            UIMgr.SetActive(friendPointAni, true);
        }
    }

    void OnEnable()
    {
        FriendDataMgr.eventSendFriendPoint += OnSendFriendPoint;
    }

    void OnDisable()
    {
        FriendDataMgr.eventSendFriendPoint -= OnSendFriendPoint;
        if(null != friendPointAni)
            friendPointAni.SetActive(false);
    }
}
