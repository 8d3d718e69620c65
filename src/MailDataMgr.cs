using System;
using System.Collections.Generic;
using ProtoDefine.GameProtocol;

/// <summary>
/// Created lazily on first access. Holds the mail box and relays its changes to static events.
/// </summary>
public class MailDataMgr
{
	private static MailDataMgr _instance = null;
	public static MailDataMgr Instance
	{
		get
		{
			if(_instance == null)
				_instance = new MailDataMgr();
			return _instance;
		}
	}

	public static event Action	eventMailListUpdate;
	public static event Action	eventNewMail;
	public static event Action	eventNoneMail;

	private readonly List<MailListData> _mailList = new List<MailListData>();

	public List<MailListData> mailList { get { return _mailList; } }

	public void TryMailList()
	{
		NetworkMgr.GetInstance().Request(new C2S_MailList());
	}

	/// <summary>
	/// After the list is replaced, listeners hear whether any mail is left.
	/// </summary>
	public void Recv_MailList(S2C_MailList _res)
	{
		_mailList.Clear();
		for (int i = 0; i < _res.mails.Count; ++i)
		{
			MailListData data = new MailListData();
			data.SetData(_res.mails[i]);
			_mailList.Add(data);
		}

		if (eventMailListUpdate != null)
			eventMailListUpdate();

		if (0 < _mailList.Count)
		{
			if (eventNewMail != null)
				eventNewMail();
		}
		else
		{
			if (eventNoneMail != null)
				eventNoneMail();
		}
	}
}
