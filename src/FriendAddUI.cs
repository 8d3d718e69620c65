using UnityEngine;

/// <summary>
/// Holds the two halves of the add-friend tab: sent requests waiting for an answer and recommended
/// players.
/// </summary>
public class FriendAddUI : MonoBehaviour
{
    public WaitFriendRequestUI waitFriendRequestUI;
    public RecommendFriendUI   recommendFriendUI;



}
