using UnityEngine;
using System.Collections;

public partial class RestartApp : MonoBehaviour {

	IEnumerator Start(){

		// Indexed by the battle root enum; nothing below runs if that slot holds no object.
		GameObject uiBattleObj = UIMgr.Instance.uiListRoot[(int)eUIListRoot.Battle];
		if(uiBattleObj != null)
		{
			
			// Teardown runs only for an active battle interface; an inactive one goes straight to
			// restart.
			if (uiBattleObj.activeInHierarchy){
				
				BattleUI battleUI = uiBattleObj.GetComponent<BattleUI>();
				
				
				// 전투 UI (결과 창, 스킬 슬롯) 내리기
				Destroy(battleUI.gameObject);
				// Each teardown step is followed by one frame so destructions settle before the
				// next.
				yield return null;
			}
			
			
		}		

		// Reached whether or not the battle interface existed.
		RestartAppcation();

	}

	/// <summary>
	/// Drops the windows and loads the first scene again, so the game starts over from the logo.
	/// </summary>
	void RestartAppcation()
	{
		Destroy(UIMgr.Instance.gameObject);

		Application.LoadLevel(0);
	}

}
