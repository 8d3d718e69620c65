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
				
				
				//result close
				battleUI.battleResultWindow.Close();
				// Each teardown step is followed by one frame so destructions settle before the
				// next.
				yield return null;
				
				
				
				
				
				//destory main chracter's skill
				{
					for (int i = 0; i < battleUI.ActiveSkillSlotList.Count; i++)
					{
						Destroy(battleUI.ActiveSkillSlotList[i].gameObject);
					}
					
					// Cleared after destroying so the list holds no references to destroyed
					// objects.
					battleUI.ActiveSkillSlotList.Clear();
					
				}
				yield return null;
				
				
				
				//companion skill
				{
					for (int i = 0; i < battleUI.companion_SkillList.Count; i++)
					{
						Destroy(battleUI.companion_SkillList[i].gameObject);
					}
					
					battleUI.companion_SkillList.Clear();
					
				}
				
				
				yield return null;
			}
			
			
		}		

		// Reached whether or not the battle interface existed.
		RestartAppcation();

	}

	/// <summary>
	/// Closes and drops the windows (their Back handlers leave with them) and loads the first scene
	/// again, so the game starts over from the logo.
	/// </summary>
	void RestartAppcation()
	{
		UIMgr.CloseAllWindow();
		Destroy(UIMgr.Instance.gameObject);

		Application.LoadLevel(0);
	}

}
