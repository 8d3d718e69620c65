/*
 * Shows the mailbox split by two toggles, ordinary mail and friendship-point mail, filtering
 * MailDataMgr's mail list into the rows of a reusable scroll list. Opening subscribes to the
 * manager and toggle events, selects the first toggle, draws the cached list and requests a fresh
 * one, which the update event then redraws. Receive-all sends the IDs of the rows shown, and a
 * non-empty receive result opens the gain popup.
 */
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
            // The scroll content asks for each row it needs through this callback, which reads
            // _showMailList.
            _mailScrollContent = mailScrollRect.content.GetComponent<ScrollContent_MailboxListItem>();
            if(null != _mailScrollContent)
            {
                _mailScrollContent.eventItemUpdate = OnScrollUpdateMailListItem;
            }
        }
    }

    /// <summary>
    /// Subscribes what OnProcess_Close removes, shows the first toggle and asks for the mail list.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        MailDataMgr.eventMailListUpdate += OnUpdateMailList;
        MailDataMgr.eventNewMail        += OnNewMail;
        MailDataMgr.eventNoneMail       += OnNoneMail;
        MailDataMgr.eventMailReceive    += OnMailReceive;
        ToggleGroupUI.eventClickToggle  += OnClickToggle;

        _toggleIndex = 0;
        if (null != toggleGroup)
            toggleGroup.SetToggleOnIndex(_toggleIndex);
        // Toggle 0 goes with the honor top display and toggle 1 with the friend top display.
        ChangeTopPoint(true);

        // Drawing before the request shows the mails already held while the server reply is
        // pending.
        OnUpdateMailList();
        MailDataMgr.Instance.TryMailList();
        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        MailDataMgr.eventMailListUpdate -= OnUpdateMailList;
        MailDataMgr.eventNewMail        -= OnNewMail;
        MailDataMgr.eventNoneMail       -= OnNoneMail;
        ToggleGroupUI.eventClickToggle  -= OnClickToggle;
        MailDataMgr.eventMailReceive    -= OnMailReceive;
        yield return null;
    }

    // 0 : 일반 우편, 1 : 우정 포인트 우편
    int _toggleIndex = 0;
    List<MailListData> _showMailList = new List<MailListData>();

    static bool IsFriendPointMail(MailListData _data)
    {
        return GDE_RewardType.FriendshipPoint == _data.eRewardType;
    }

    void OnClickToggle(int _prev_index, int _index, ToggleGroupUI _group)
    {
        // Clicks from other toggle groups also arrive on the static event and are ignored.
        if (_group != toggleGroup)
            return;

        _toggleIndex = _index;
        ChangeTopPoint(0 == _index);
        OnUpdateMailList();
    }

    /// <summary>
    /// Lists the mails of the toggle shown; each toggle's badge tells whether it holds any.
    /// </summary>
    void OnUpdateMailList()
    {
        List<MailListData> mailList = MailDataMgr.Instance.mailList;
        // A mail is shown when its being friendship-point mail matches toggle 1 being selected.
        // Example: two gold mails and one friendship mail show two rows on toggle 0 and one row on
        // toggle 1.
        _showMailList = mailList.FindAll((MailListData _data) => IsFriendPointMail(_data) == (1 == _toggleIndex));

        // The badges read the full list, not the filtered one, so both can show whichever toggle
        // is selected.
        UIMgr.SetActive(newMail, mailList.Exists((MailListData _data) => !IsFriendPointMail(_data)));
        UIMgr.SetActive(newFriendPoint, mailList.Exists(IsFriendPointMail));
        UIMgr.SetActive(textNoneMail, _showMailList.Count <= 0);

        if (null != _mailScrollContent)
            _mailScrollContent.TryListUpdate(_showMailList.Count);
    }

    void OnScrollUpdateMailListItem(int _item_index, GainListItem _instance)
    {
        // Indices outside the filtered list leave the row as it is.
        if (null != _instance && 0 <= _item_index && _item_index < _showMailList.Count)
            _instance.Init(_showMailList[_item_index]);
    }

    /// <summary>
    /// Receives every mail of the toggle shown.
    /// </summary>
    public void OnClickReceiveAll()
    {
        // Only the mails on the selected toggle are collected; an empty selection still sends an
        // empty list.
        List<ulong> mailUids = new List<ulong>();
        for (int i = 0; i < _showMailList.Count; ++i)
            mailUids.Add(_showMailList[i].mailID);

        MailDataMgr.Instance.TryMailReceive(mailUids);
    }

    void OnMailReceive(List<MailListData> _received)
    {
        // The gain popup opens only when at least one mail was received.
        if (0 < _received.Count)
            UIMgr.OpenSubWindow(SubWindowType.mailGain);
    }

    void ChangeTopPoint(bool _is_Honor)
    {
        UIMgr.SetActive(topHonor, _is_Honor);
        UIMgr.SetActive(topFriend, !_is_Honor);
    }

    /// <summary>
    /// These two handlers set the empty-mail text straight from the manager's events, independently
    /// of the filtered row count.
    /// </summary>
    void OnNewMail()
    {
        UIMgr.SetActive(textNoneMail, false);
    }

    void OnNoneMail()
    {
        UIMgr.SetActive(textNoneMail, true);
    }
}
