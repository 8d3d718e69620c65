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
	/// Collected heroes: the dictionary's entries (the collection sheet) whose hero the account holds, against all its entries.
	/// </summary>
	void SetHeroText ()
	{
		if (null != heroText)
		{
			var collections = GameDataSheetManager.GetReader<GDS_ClientReader.GDS_Collection_HeroMgr>().DataList.Values;
			heroText.text = collections.Count(_collection => DictionaryActorList.IsOwnedActor(_collection.Collection_ActorID)) + "/" + collections.Count;
		}
	}
}
