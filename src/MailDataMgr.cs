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
	public static event Action<List<MailListData>>	eventMailReceive;

	private readonly List<MailListData> _mailList = new List<MailListData>();

	public List<MailListData> mailList { get { return _mailList; } }

	public void TryMailList()
	{
		NetworkMgr.GetInstance().Request(new C2S_MailList());
	}

	/// <summary>
	/// The mails whose rewards were last received, for the gain list.
	/// </summary>
	public List<MailListData> receivedMailList { get; private set; } = new List<MailListData>();

	public MailListData FindMail(ulong _mail_uid)
	{
		return _mailList.Find((MailListData _data) => _data.mailID == _mail_uid);
	}

	public void TryMailReceive(List<ulong> _mail_uids)
	{
		if (null == _mail_uids || _mail_uids.Count <= 0)
			return;

		C2S_MailReceive req = new C2S_MailReceive();
		req.mailUids.AddRange(_mail_uids);
		NetworkMgr.GetInstance().Request(req);
	}

	/// <summary>
	/// The received mails leave the box; their rewards are applied before listeners hear of them.
	/// </summary>
	public void Recv_MailReceive(S2C_MailReceive _res)
	{
		receivedMailList = new List<MailListData>();
		for (int i = 0; i < _res.mailUids.Count; ++i)
		{
			MailListData data = FindMail(_res.mailUids[i]);
			if (null == data)
				continue;

			_mailList.Remove(data);
			receivedMailList.Add(data);
		}

		CurrencyMgr.Instance.InitCurrency(_res.currencies);
		ItemInfoMgr.Instance.InitItems(_res.items);
		for (int i = 0; i < _res.heroes.Count; ++i)
			ActorDataMgr.Instance.AddActorData(_res.heroes[i]);

		if (eventMailReceive != null)
			eventMailReceive(receivedMailList);

		if (eventMailListUpdate != null)
			eventMailListUpdate();

		if (_mailList.Count <= 0 && eventNoneMail != null)
			eventNoneMail();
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
