using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MailBoxWindow : MainWindow
{
    public  ToggleGroupUI       toggleGroup;
    public  GameObject          textNoneMail;

    public  GameObject          newMail;
    public  GameObject          newFriendPoint;

    public  GameObject          topHonor;
    public  GameObject          topFriend;

    public  ScrollRect      mailScrollRect;
    ScrollContent_MailboxListItem _mailScrollContent;

    protected override WindowType GetWindowType() { return WindowType.mailbox; }
    
    protected override void InitWindow()
    {
        if(null != mailScrollRect)
        {
            // The content object of the scroll rect must carry the list item component, otherwise
            // no item update is hooked.
            _mailScrollContent = mailScrollRect.content.GetComponent<ScrollContent_MailboxListItem>();
            if(null != _mailScrollContent)
            {
                _mailScrollContent.eventItemUpdate = OnScrollUpdateMailListItem;
            }
        }
    }

    protected override IEnumerator OnProcess_Open()
    {
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        // Removing handlers that were never added is harmless for C# events.
        MailDataMgr.eventMailListUpdate -= OnUpdateMailList;
        MailDataMgr.eventNewMail        -= OnNewMail;
        MailDataMgr.eventNoneMail       -= OnNoneMail;
        ToggleGroupUI.eventClickToggle  -= OnClickToggle;
        yield return null;
    }

    void ChangeTopPoint(bool _is_Honor)
    {
        // Exactly one of the two top point displays is active at a time.
        UIMgr.SetActive(topHonor, _is_Honor);
        UIMgr.SetActive(topFriend, !_is_Honor);
    }

    void OnNewMail()
    {
        UIMgr.SetActive(textNoneMail, false);
    }

    void OnNoneMail()
    {
        UIMgr.SetActive(textNoneMail, true);
    }
}
