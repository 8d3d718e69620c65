/// <summary>
/// Holds what one battle-finish answer paid out, plus a separate running total for repeated batch
/// runs. InitRewardInfo rebuilds rewardList and its derived fields: it sums gold and stamina, keeps
/// runes apart, and decodes the chest-created reward into one typed field set. InitDropInfo
/// rebuilds dropList in the same way, and each of these two clears its own state first, so each
/// call replaces the last result. The batch side is different. InitBatchRewardInfo keeps adding to
/// repeatTotalGold and repeatBatchRewardList, InitSellRune and InitSellAccessory take single
/// entries back out, and only ClearBathRewardInfo resets them.
/// </summary>
public class BattleData_Reward {
    public System.Collections.Generic.List<BattleRewardInfo> dropList = new System.Collections.Generic.List<BattleRewardInfo>();
    public System.Collections.Generic.List<BattleRewardInfo> rewardList = new System.Collections.Generic.List<BattleRewardInfo>();
    public System.Collections.Generic.List<ProtoDefine.GameProtocol.DefReward> DefRewardRuneList = new System.Collections.Generic.List<ProtoDefine.GameProtocol.DefReward>();
    private BattleRewardInfo _curBattleReward;
    public System.Collections.Generic.List<BattleRewardInfo> repeatBatchRewardList = new System.Collections.Generic.List<BattleRewardInfo>();
    /// <summary>
    /// Set from the last Chest-created reward in InitRewardInfo. It stays None when no reward was a
    /// chest or when the chest's type has no case in the switch.
    /// </summary>
    public BattleRewardType curBattleRewardType { get; private set; }
    public int gold { get; private set; }
    public int       repeatTotalGold { get; private set; }
    public int actorID { get; private set; }
    public int runeID { get; private set; }
    public int itemID { get; private set; }
    public int accessroyID { get; private set; }
    /// <summary>
    /// Holds the chest Item's count, read from its param, or the chest Stamina amount. It is zero
    /// when the chest is neither of these.
    /// </summary>
    public int itemCount { get; private set; }
    /// <summary>
    /// Sum of the value of every Stamina reward in the last InitRewardInfo call, whether or not it
    /// came from a chest.
    /// </summary>
    public int supplyCount { get; private set; }

    /// <summary>
    /// Looks only at rewardList, so drops alone never make this true.
    /// </summary>
    public bool hasReward() {
        return this.rewardList.Count > 0;
    }

    /// <summary>
    /// Clears first, so a null or empty input leaves dropList empty. Null entries are skipped.
    /// </summary>
    public void InitDropInfo(System.Collections.Generic.List<ProtoDefine.GameProtocol.DefDrop> _list) {
        this.ClearDropInfo();
        if ((null != _list) && (0 < _list.Count)) {
            for (var i = 0; i < _list.Count; ++i) {
                if (null == _list[i])
                    continue;

                this.dropList.Add(new BattleRewardInfo(_list[i]));
            }
        }
    }

    /// <summary>
    /// The gold is added even when no batch entry has the given param. Only the first entry with a
    /// matching param is removed, and the break stops the loop right after the list shifts.
    /// </summary>
    public void InitSellRune(int _goldValue, ulong sellRuneParam) {
        this.repeatTotalGold += _goldValue;
        for (int i = 0; i < this.repeatBatchRewardList.Count; ++i) {
            if (this.repeatBatchRewardList[i].param != sellRuneParam)
                continue;

            this.repeatBatchRewardList.Remove(this.repeatBatchRewardList[i]);
            break;
        }
    }

    /// <summary>
    /// Same steps as InitSellRune: the gold is added, then the first entry with a matching param is
    /// removed.
    /// </summary>
    public void InitSellAccessory(int _goldValue, ulong sellRuneParam) {
        this.repeatTotalGold += _goldValue;
        for (int i = 0; i < this.repeatBatchRewardList.Count; ++i) {
            if (this.repeatBatchRewardList[i].param != sellRuneParam)
                continue;

            this.repeatBatchRewardList.Remove(this.repeatBatchRewardList[i]);
            break;
        }
    }

    /// <summary>
    /// Unlike InitRewardInfo this does not clear first, so repeated calls keep adding. Example:
    /// Default Gold 100, Chest Gold 50 and a Default rune give repeatTotalGold +150 and one new
    /// list entry.
    /// </summary>
    public void InitBatchRewardInfo(System.Collections.Generic.List<ProtoDefine.GameProtocol.DefReward> _rewards) {
        if ((null == _rewards) || (0 >= _rewards.Count))
            return;

        for (var i = 0; i < _rewards.Count; ++i) {
            // Only Default and Chest rewards count here, and Gold goes into the running sum
            // instead of the list.
            if ((_rewards[i].createType != (int)ProtoDefine.GameProtocol.RewardCreateType.Default) &&
                (_rewards[i].createType != (int)ProtoDefine.GameProtocol.RewardCreateType.Chest))
                continue;

            if (_rewards[i].type == (int)GDE_RewardType.Gold) {
                this.repeatTotalGold += _rewards[i].value;
            } else
                this.repeatBatchRewardList.Add(new BattleRewardInfo(_rewards[i]));
        }
    }

    /// <summary>
    /// Rebuilds every single-battle field from one answer. ClearRewardInfo runs first, then each
    /// reward is wrapped and summed by type, then the list is sorted and the chest reward, if any,
    /// is decoded.
    /// </summary>
    public void InitRewardInfo(System.Collections.Generic.List<ProtoDefine.GameProtocol.DefReward> _rewards) {
        this.ClearRewardInfo();
        if (null != _rewards) {
            ProtoDefine.GameProtocol.DefReward curBattleRewardInfo = null;

            for (var i = 0; i < _rewards.Count; ++i) {
                this.rewardList.Add(new BattleRewardInfo(_rewards[i]));

                // rewardList[i] lines up with _rewards[i] only because the list was just cleared
                // and is appended in order. The sort must stay after this loop.
                if (_rewards[i].type == (int)GDE_RewardType.Gold)
                    this.gold += this.rewardList[i].value;
                else if (_rewards[i].type == (int)GDE_RewardType.Stamina)
                    this.supplyCount += this.rewardList[i].value;

                // Runes are also kept as the raw protocol objects, in their original order.
                if (_rewards[i].type == (int)GDE_RewardType.Rune)
                    this.DefRewardRuneList.Add(_rewards[i]);

                // With several chest rewards, the last one in the input wins.
                if (_rewards[i].createType == (int)ProtoDefine.GameProtocol.RewardCreateType.Chest) {
                    curBattleRewardInfo = _rewards[i];
                }
            }

            // Highest createType comes first. List.Sort is not stable, so entries with equal
            // createType can change their relative order.
            this.rewardList.Sort((x, y) => { return y.createType.CompareTo(x.createType); });

            if (null != curBattleRewardInfo) {
                // Gold only sets the type, because its amount is already in gold. Stamina writes
                // itemCount, not supplyCount. Any other type leaves the type None.
                switch ((GDE_RewardType)curBattleRewardInfo.type) {
                    case GDE_RewardType.Gold: {
                            this.curBattleRewardType = BattleRewardType.Gold;
                            break;
                        }

                    case GDE_RewardType.Actor: {
                            this.actorID = curBattleRewardInfo.value;
                            this.curBattleRewardType = BattleRewardType.Actor;

                            break;
                        }

                    case GDE_RewardType.Rune: {
                            this.runeID = curBattleRewardInfo.value;
                            this.curBattleRewardType = BattleRewardType.Rune;

                            break;
                        }

                    case GDE_RewardType.Item: {
                            this.itemID = curBattleRewardInfo.value;
                            this.itemCount = (int)curBattleRewardInfo.param;
                            this.curBattleRewardType = BattleRewardType.Item;

                            break;
                        }

                    case GDE_RewardType.Stamina: {
                            this.itemCount = curBattleRewardInfo.value;
                            this.curBattleRewardType = BattleRewardType.Stamina;

                            break;
                        }

                    case GDE_RewardType.Accessory: {
                            this.accessroyID = curBattleRewardInfo.value;
                            this.curBattleRewardType = BattleRewardType.Accessroy;

                            break;
                        }
                }
            }
        }
    }

        private void ClearDropInfo() { this.dropList.Clear(); }

        /// <summary>
        /// The only reset of the batch state. Clear does not call it, so the batch sum and list
        /// survive Clear.
        /// </summary>
        public void ClearBathRewardInfo() {
            this.repeatTotalGold = 0;
            this.repeatBatchRewardList.Clear();
        }

        public void ClearRewardInfo() {
            supplyCount = 0;
            itemCount = 0;
            itemID = 0;
            runeID = 0;
            actorID = 0;
            gold = 0;
            rewardList.Clear();
            DefRewardRuneList.Clear();
            curBattleRewardType = BattleRewardType.None;
        }

    /// <summary>
    /// Resets drops and the single-battle rewards. The repeat batch list and its gold are left as
    /// they are.
    /// </summary>
    public void Clear() {
        this.ClearDropInfo();
        this.ClearRewardInfo();
    }

    /// <summary>
    /// Removes every entry whose param matches, walking backward so that RemoveAt does not shift
    /// indices not yet visited. gold, supplyCount and the chest fields are not recalculated.
    /// </summary>
    public void RemoveAtReward(ulong param) {
        if ((null != this.rewardList) && (0 < this.rewardList.Count)) {
            var rewardCount = this.rewardList.Count;
            for (var i = rewardCount - 1; 0 <= i; --i) {
                if (param == this.rewardList[i].param) {
                    this.rewardList.RemoveAt(i);
                }
            }
        }
    }
}
