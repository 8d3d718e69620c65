using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row type for a recommended player; all its fields come from FriendInfo.
/// </summary>
public class RecommendFriendListItem : FriendInfo
{    
}
