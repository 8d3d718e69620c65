using UnityEngine;

public partial class ActorTranscendenceWindow : MonoBehaviour
{
    public ActorTranscendence_Info transcendenceInfo;
    public ActorTranscendence_SelectList transcendenceSelectList;

	/// <summary>
	/// Returns false as soon as gold, items or available ingredient heroes fall short; true only
	/// when every check present passes.
	/// </summary>
	bool CheckMessageBox()
	{
		if (null != transcendenceInfo)
		{	
			if (transcendenceInfo.IsUnableGold())
			{
				return false;
			}
			
			if (transcendenceInfo.IsUnableItem())
			{
				return false;
			}
		}

		if (null != transcendenceSelectList)
		{
			if (transcendenceSelectList.IsUnableList())
			{
				return false;
			}
		}

		return true;
	}

	void OnClosedSubWindow(SubWindowType _win_type)
	{
		// Closing the transcendence skill sub-window closes this window as well.
		if (_win_type == SubWindowType.actorTransSkill)
		{
			CloseWindow();
		}
	}

    void OnEnable()
    {
		ActorDataMgr.eventChangedActorData += OnChangedActorData;
		UIMgr.eventClosedSubWindow += OnClosedSubWindow;
    }

    void OnDisable()
    {
		ActorDataMgr.eventChangedActorData -= OnChangedActorData;
		UIMgr.eventClosedSubWindow -= OnClosedSubWindow;
    }


	/// <summary>
	/// Opens for the selected hero with no ingredient picked; the hero list gives way to the
	/// ingredient list.
	/// </summary>
	public void OpenWindow()
	{
		gameObject.SetActive(true);
		ActorDataMgr.Instance.SetIngredientData(null);

		if (null != transcendenceInfo)
			transcendenceInfo.Init();

		if (null != transcendenceSelectList)
			transcendenceSelectList.Init();

		ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.Transcend, true);
	}

	public void CloseWindow()
	{
		if (false == gameObject.activeSelf)
			return;

		gameObject.SetActive(false);
		ActorDataMgr.Instance.SetIngredientData(null);
		ActorDataMgr.SendEvent_ChangedHeroInfoMode(HeroInfoType.Transcend, false);
	}

	/// <summary>
	/// Button: transcends the selected hero, using up the picked hero, when gold, item and
	/// ingredient are all there.
	/// </summary>
	public void OnClickTranscend()
	{
		ActorData actor_data = ActorDataMgr.Instance.selectedActorData;
		ActorData ingredient = ActorDataMgr.Instance.ingredientData;

		if (actor_data != null && ingredient != null && CheckMessageBox())
			ActorDataMgr.Instance.TryActorTranscend(actor_data, ingredient, transcendenceInfo.GetTransPrice(actor_data));
	}

	/// <summary>
	/// A transcended hero shows its new transcendence skill; closing that closes this window.
	/// </summary>
	void OnChangedActorData(HeroInfoType _type, ActorData _actor_data)
	{
		if (_type == HeroInfoType.Transcend && _actor_data == ActorDataMgr.Instance.selectedActorData)
			UIMgr.OpenSubWindow(SubWindowType.actorTransSkill);
	}
}
