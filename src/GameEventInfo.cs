/*
 * Plain data holders for event, event shop, timed item reward and daily reward records sent by the
 * server. None of the classes has any behaviour, so whoever fills them owns their consistency,
 * such as startTime not being later than endTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// /Event Shop Info
/// </summary>


public class GameEventShopData
{
    public int eventID;
    public System.DateTime startTime;
    public System.DateTime endTime;
    public int productID;
    public ProtoDefine.GameProtocol.GMEventShopLimitType limitType;
}

/// <summary>
/// ///Server Update Event Info
/// </summary>
public class GameEventData
{
	public int				eventID;
	public System.DateTime	startTime;
	public System.DateTime	endTime;
	public GDE_EventType	eventType;
	public int				eventValue;
    public int difficultyGroupId;
    public int discoveryGroupId;
}

//Item Reward Info
public class ItemDurationData
{
        public ProtoDefine.GameProtocol.ItemDurationType itemDurationType;
	public int				itemID;
        public System.DateTime endDate;// 'Time Limit' Day...
        public System.DateTime rewardDate;
	public GDE_RewardType	rewardParam;
	/// <summary>
	/// Not initialised here, so it stays null until a caller assigns a list.
	/// </summary>
	public List<int>		rewardComplete;
}

public class HeroDailyRewardData
{
	public ulong 			dailyRewardUID;
	public GDE_DailyRewardType		dailyRewardType;
	public System.DateTime  endDate;
	public int 				rewardDay;
	public System.DateTime rewardDate;
}

/// <summary>
/// Event Shop Data..
/// </summary>
public class GameEventShopBuyData
{
    public int productID;
    public long reset_tick;		//-1 무한
	public int buyCount;
	public int eventID;
}
