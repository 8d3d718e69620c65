using UnityEngine;

public partial class LobbyUI_FreindIcon : MonoBehaviour
{
	public GameObject		newImage;

    #region MONOBEHAVIOUR ENABLE&DISABLE
    /// <summary>
    /// The new-badge state is refreshed only on enable.
    /// </summary>
    void OnEnable()
	{
		SetActiveNewImage();
	}
	#endregion 

	/// <summary>
	/// The new mark shows while a friend can be sent today's friendship point (none sent in the last
	/// day; times in unix seconds).
	/// </summary>
	void SetActiveNewImage()
	{
		long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		bool isNew = FriendDataMgr.Instance.friendList.Exists(_friend => _friend.lastFriendPointTime + 86400 <= now);
		UIMgr.SetActive(newImage, isNew);
	}
}
