/*
 * Shows the beginner gift icon until the last map of one scenario is cleared, checking on enable
 * and whenever the beginner gift sub window closes.
 */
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
	void OnCloseSubWindow(SubWindowType _subWindowType)
	{
		if (_subWindowType.Equals (SubWindowType.beginnerGift))
			SetActiveIcon ();
	}
	#endregion

	/// <summary>
	/// The beginner gift icon shows until the last map of scenario maxScenarioID is cleared.
	/// </summary>
	void SetActiveIcon ()
	{
		GDS_ClientDefine.GDS_Scenario scenario = GameDataSheetManager.GetData<GDS_ClientDefine.GDS_Scenario> (maxScenarioID);
		bool isCleared = false;
		if (null != scenario)
		{
			int[] maps = { scenario.MapID1, scenario.MapID2, scenario.MapID3, scenario.MapID4, scenario.MapID5, scenario.MapID6, scenario.MapID7, scenario.MapID8, scenario.MapID9, scenario.MapID10 };
			// Takes the last non-zero map id: with MapID1 to MapID4 set and the rest 0, MapID4 is
			// checked. If none is set, FindLast returns 0.
			int lastMap = System.Array.FindLast (maps, _map_id => 0 < _map_id);
			isCleared = AdventureDataMgr.Instance.IsClearMap (lastMap);
		}
		UIMgr.SetActive (iconObj, !isCleared);
	}
}
