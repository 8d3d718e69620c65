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

	/// <summary>
	/// Collected heroes: owned heroes against all heroes of the actor sheet.
	/// </summary>
	void SetHeroText ()
	{
		if (null != heroText)
		{
			heroText.text = ActorDataMgr.Instance.actorCount + "/" + GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ActorMgr>().DataList.Count;
		}
	}
}
