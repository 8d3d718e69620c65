using UnityEngine;
using UnityEngine.UI;

public partial class LobbyUI_DictionaryHero : MonoBehaviour
{
	public Text			heroText;

    #region MONOBEHAVIOUR ENABLE&DISABLE
    /// <summary>
    /// Hero text is refreshed only on enable.
    /// </summary>
    void OnEnable()
	{
		SetHeroText ();
	}
	#endregion 
}
