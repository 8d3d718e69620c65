using UnityEngine;

public partial class RewardWindow_EndlessTower : MonoBehaviour {
	[SerializeField] GameObject btnLobby;
	[SerializeField] GameObject btnMap;
	[SerializeField] GameObject btnReplay;
	[SerializeField] GameObject btnNextStage;

	/// <summary>
	/// Every missing button is logged on its own before the replay and next-stage checks run.
	/// </summary>
	void Start()
	{
		if (btnLobby == null)
			Debug.LogError("RewardWindow_EndlessTower Btn Error");
		if (btnMap == null)
			Debug.LogError("RewardWindow_EndlessTower Btn Error");
		if (btnReplay == null)
			Debug.LogError("RewardWindow_EndlessTower Btn Error");
		if (btnNextStage == null)
			Debug.LogError("RewardWindow_EndlessTower Btn Error");
		CheckReplay ();
		CheckNextStage ();
	}
}
