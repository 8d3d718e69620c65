using UnityEngine;

public partial class LobbyUI_BeginnerGift : MonoBehaviour 
{
	public GameObject		iconObj;		
	public int				maxScenarioID = 6;

	#region MONOBEHAVIOUR ENABLE&DISABLE
	void OnEnable ()
	{
		SetActiveIcon ();
		
		UIMgr.eventClosedSubWindow		+= OnCloseSubWindow;
	}

	void OnDisable()
	{
		UIMgr.eventClosedSubWindow		-= OnCloseSubWindow;
	}
	#endregion
	#region EVENT
	/// <summary>
	/// Re-checks the gift icon only when the beginner gift window closes, since that window is what
	/// can change it.
	/// </summary>
	void OnCloseSubWindow(SubWindowType _subWindowType)
	{
		if (_subWindowType.Equals (SubWindowType.beginnerGift))
			SetActiveIcon ();
	}
	#endregion
}
