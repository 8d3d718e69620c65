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
}
