/*
 * Client-side holders for endless tower rankings. Each difficulty has a refresh time and its top
 * entries, and SetData fills each entry from a protocol DefEndlessTowerRankInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using GDS_ClientDefine;
using ProtoDefine.GameProtocol;

public class EndlessTowerRankData
{
    public GDE_DifficultyType eDiffType;
    public long lRefreshTime;
    public List<EndlessTowerRankingListData> topRankingList = new List<EndlessTowerRankingListData>();
}

public class EndlessTowerRankingListData
{
    public int rank;
    public ulong accountID;
    public string nickName;
    public int heroId;
    public int heroLv;
    public long clearDate;
    public int clearFloor;

    public void SetData(DefEndlessTowerRankInfo _data)
    {
        // A null record leaves every field as it was.
        if(null != _data)
        {
            this.rank = _data.rank;
            this.accountID = _data.accountUid;
            this.nickName = _data.nickname;
            this.heroId = _data.heroId;
            this.heroLv = _data.heroLevel;
            // The cleared floor is taken from the record's endlessTowerId.
            this.clearFloor = _data.endlessTowerId;
            this.clearDate = _data.clearDate;
        }
    }
}
