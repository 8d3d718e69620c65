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

}
