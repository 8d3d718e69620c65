/*
 * Copies one protocol DefMail record into plain fields for the mail list. The reward type integer
 * is cast to GDE_RewardType, and param becomes senderID.
 */
using ProtoDefine.GameProtocol;

public class MailListData
{
	public ulong mailID;
	public int mailType;
	public long expireTime;

	public GDE_RewardType eRewardType;
	public int rewardValue;
	public int rewardCount;

	public int senderID;
	public string senderText;

	public void SetData( DefMail _data )
	{
		mailID = _data.mailUid;
		mailType = _data.mailType;
		expireTime = _data.expireDate;

		eRewardType = (GDE_RewardType)_data.rewardType;
		rewardValue = _data.rewardValue;
		rewardCount = _data.rewardCount;

		senderID = _data.param;
		senderText = _data.contents;
	}
}
