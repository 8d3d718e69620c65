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

}
