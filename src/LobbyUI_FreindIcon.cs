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
	/// The new mark shows while a friend can be sent today's friendship point.
	/// </summary>
	void SetActiveNewImage()
	{
		bool isNew = FriendDataMgr.Instance.friendList.Exists(FriendDataMgr.Instance.IsSendableFriendPoint);
		UIMgr.SetActive(newImage, isNew);
	}
}
