using UnityEngine;
using UnityEngine.EventSystems;

public partial class LobbyUI_Mail : MonoBehaviour, IPointerClickHandler
{
    public GameObject newMailImage;

	/// <summary>
	/// Stops new-mail notifications while hidden.
	/// </summary>
	void OnEnable()
	{
		MailDataMgr.eventNewMail += OnNewmail;
		MailDataMgr.eventNoneMail += OnNoneMail;
	}

	void OnDisable()
	{
		MailDataMgr.eventNewMail -= OnNewmail;
		MailDataMgr.eventNoneMail -= OnNoneMail;
	}	

	void Update () 
	{
	}

	/// <summary>
	/// A new mail only turns the marker on; this handler never clears it.
	/// </summary>
	void OnNewmail()
	{
		SetActiveNewMailIcon(true);
	}

	/// <summary>
	/// The box emptied (its last mail taken) clears the marker.
	/// </summary>
	void OnNoneMail()
	{
		SetActiveNewMailIcon(false);
	}

	/// <summary>
	/// Opening the mailbox clears the new-mail marker.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		SetActiveNewMailIcon(false);
		UIMgr.OpenWindow(WindowType.mailbox);
	}

	void SetActiveNewMailIcon(bool _active)
    {
		if (null != newMailImage)
        {
			UIMgr.SetActive(newMailImage, _active);
		}
	}
}
