using UnityEngine;

public partial class LobbyUI_ControlActive : MonoBehaviour {

    public GDE_MapType[]			activeMapTypeArray;

    /// <summary>
    /// Shows this object only if the current map type is in activeMapTypeArray.
    /// </summary>
    private void Init()
    {
        bool active = IsSameActiveMapType();
        UIMgr.SetActive(gameObject, active);
    }

    #region MONOBEHAVIOUR ENABLE&DISABLE
    void OnEnable ()
	{
        Init();
	}
    #endregion


    /// <summary>
    /// Whether the map type of the current battle handle is one of activeMapTypeArray.
    /// </summary>
    private bool IsSameActiveMapType()
    {
        BattleHandle handle = UIMgr.Instance.battleHandle as BattleHandle;
        GDE_MapType curMapType = (null != handle) ? handle.curMapType : GDE_MapType.None;

        return null != activeMapTypeArray && 0 <= System.Array.IndexOf(activeMapTypeArray, curMapType);
    }
}
