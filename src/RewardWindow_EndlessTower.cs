/*
 * Shows or hides the tower result buttons: on start it logs an error for each unassigned button,
 * then shows replay after any finish other than a win, and next floor after a win when the table
 * has a row for the floor above. With no tower battle handler, both buttons are hidden.
 */
using UnityEngine;

public partial class RewardWindow_EndlessTower : MonoBehaviour {
	[SerializeField] GameObject btnLobby;
	[SerializeField] GameObject btnMap;
	[SerializeField] GameObject btnReplay;
	[SerializeField] GameObject btnNextStage;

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

	/// <summary>
	/// 다시 하기: 진 층은 다시 도전할 수 있다.
	/// </summary>
	void CheckReplay()
	{
		BattleHandle_EndlessTower handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_EndlessTower>();
		bool canReplay = null != handle && BattleFinishType.Win != handle.lastBattleFinishType;
		UIMgr.SetActive(btnReplay, canReplay);
	}

	/// <summary>
	/// 다음 층: 이긴 층 위에 층이 더 있으면 보인다.
	/// </summary>
	void CheckNextStage()
	{
		BattleHandle_EndlessTower handle = BattleHandle.GetCurrentBattleHandler<BattleHandle_EndlessTower>();
		// For example, a win on floor 7 shows the button only if floor 8 has data.
		bool hasNext = null != handle && BattleFinishType.Win == handle.lastBattleFinishType
			&& null != GameDataSheetManager.GetData<GDS_ClientDefine.GDS_EndlessTower>(handle.curFloor + 1);
		UIMgr.SetActive(btnNextStage, hasNext);
	}
}
