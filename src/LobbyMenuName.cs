using UnityEngine;

public partial class LobbyMenuName : MonoBehaviour
{
	//---------------------------
	// Field
	//---------------------------
	public GDE_MapType		mapType;

	public GameObject		unlockImage;
	public GameObject		lockImage;
	public GameObject		clearImage;


	//---------------------------
	// Method
	//---------------------------
	private void OnEnable ()
	{
		// The initial refresh runs before subscribing; OnDisable removes the handler so a disabled
		// object gets no callbacks.
		Init();
		AccountMgr.eventChangedAccountLevel += OnChangedAccountLevel;
	}

	private void OnDisable ()
	{
		AccountMgr.eventChangedAccountLevel -= OnChangedAccountLevel;
	}

	private void OnChangedAccountLevel (int _before_level, int _cur_level)
	{
		Init();
	}

	/// <summary>
	/// The name shows its unlocked or locked image by the unlock level of mapType.
	/// </summary>
	private void Init ()
	{
		bool isUnlock = Helper_Account.IsUnlockLevel(mapType);
		UIMgr.SetActive(unlockImage, isUnlock);
		UIMgr.SetActive(lockImage, !isUnlock);
	}
}
