using System.Linq;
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
	/// Collected heroes: the kinds of hero owned (copies counted once) against all heroes of the actor sheet.
	/// </summary>
	void SetHeroText ()
	{
		if (null != heroText)
		{
			heroText.text = ActorDataMgr.Instance.actorDatas.Select(_data => _data.actorID).Distinct().Count() + "/" + GameDataSheetManager.GetReader<GDS_ClientReader.GDS_ActorMgr>().DataList.Count;
		}
	}
}
