using UnityEngine;

/// <summary>
/// Holds the two halves of the add-friend tab: sent requests waiting for an answer and recommended
/// players.
/// </summary>
public class FriendAddUI : MonoBehaviour
{
    public WaitFriendRequestUI waitFriendRequestUI;
    public RecommendFriendUI   recommendFriendUI;

    /// <summary>
    /// The recommended players are asked for each time the tab is shown.
    /// </summary>
    void OnEnable()
    {
        FriendDataMgr.Instance.TryFriendRecommandList();
    }



}
