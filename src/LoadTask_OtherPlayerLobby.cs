using System.Collections;

/// <summary>
/// 겟 부가정보
/// </summary>
public sealed class LoadTask_OtherPlayerLobby : LoadTask
{
    public LoadTask_OtherPlayerLobby() : base(LoadTaskType.Custom) { }

    public override IEnumerator OnProcess()
    {
        Lobby lobby = Lobby.Instance;

        if (true == AccountGameData.Instance.IsExistAny())
        {
            UserInfoBase targetData = AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_ID)
                as UserInfoBase;

            // int.Parse throws if the stored costume id is missing or not numeric, and it runs
            // before the null check on the lobby, so a player record with no costume entry stops
            // this task here.
            int costumeTid = int.Parse(
                AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_COSTUME_TBL_ID)
                as string);

            // 로비로 넘겨줄 데이터 확보
            {
                if (null != lobby)
                {
                    lobby.LobbyData = new LobbyData(
                        AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_ID) as int?,
                        AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_XOR_KEY) as string,
                        AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_NICKNAME) as string,
                        AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_GRADE) as int?,
                        AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_GRADE_RANKPOINT) as int?,
                        AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_LEVEL) as int?,
                        AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_EXP) as int?,
                        costumeTid);
                }
            }

            System.Collections.Generic.List<BattleActorData> infoList
                = AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER_BATTLE_ACTOR_DATA)
                as System.Collections.Generic.List<BattleActorData>;
            int count = infoList.Count;

            for (int i = 0; i < count; ++i)
            {
                var data = infoList[i];
                // The costume item comes from the same costumeTid for every entry; only the
                // weapon, ring, jewel, pet, accessories and wings vary per entry.
                Dress item = cs_Equip.CreateItemID(LobbyEquipSlot.Dress, costumeTid);
                Weapon weapon = cs_Equip.CreateItemID(LobbyEquipSlot.Weapon, data.wid);
                Ring ring = cs_Equip.CreateItemID(LobbyEquipSlot.Ring, data.ring);
                Jewel jewel = cs_Equip.CreateItemID(LobbyEquipSlot.Jewel, data.jewel);
                Pet pet = cs_Equip.CreateItemID(LobbyEquipSlot.Pet, data.pet);
                // A zero seat ends the whole task rather than skipping the entry, so the progress
                // and preload flags set after the loop are never reached in that case.
                if (0 == data.seat)
                {
                    yield break;
                }

                // prefab loding
                Artifact[] arAc = new Artifact[LobbyItemInfo.ACCESSORY_SLOT_COUNT];
                for (int j = 0; j < LobbyItemInfo.ACCESSORY_SLOT_COUNT; ++j)
                {
                    // ers must hold at least ACCESSORY_SLOT_COUNT ids, otherwise this index throws
                    // partway through building the entry.
                    arAc[j] = cs_Equip.CreateItemID(LobbyEquipSlot.Accessory, data.ers[j]);
                }

                Wing wing = cs_Equip.CreateItemID(LobbyEquipSlot.Wing, data.wings);

                LobbyItemInfo lobbyData = new LobbyItemInfo(null, item, weapon, ring, jewel, pet, arAc, wing);
                // Each pass overwrites LobbyItemInfo, so only the last entry that is processed is
                // handed on to Init_BattleActorData.
                lobby.LobbyItemInfo = lobbyData;

                yield return null;
            }

            yield return StartCoroutine(AccountGameData.Instance.Init_BattleActorData(lobby.LobbyData, null, lobby.LobbyItemInfo));
            EBtlActorData data2 = AccountGameData.Instance.GetAccountGameData(AccountGameData.Type.VIP, AccountGameData.Key.PLAYER) as EBtlActorData;

            if (null != data2)
            {
                data2.SetDisplayCharacter(targetData.character);
                Util.Log(targetData.character);

                // 닉네임 체크
                {
                    // The nickname is polled for at most 10 passes, with up to two frames per
                    // pass; if it never resolves, the raw nickname stays in place and the stats
                    // below are never set.
                    for (int count2 = 0; count2 < 10; ++count2)
                    {
                        if (true == SeverToClientString.TryGetString(lobby.LobbyData.nickName))
                        {
                            // 처리완료
                            lobby.LobbyData.nickName = SeverToClientString.TryRefineText(lobby.LobbyData.nickName);

                            break;
                        }
                        else if (true == SeverToClientString.HasCollectedText(lobby.LobbyData.nickName))
                        {
                            // 처리완료
                            lobby.LobbyData.nickName = SeverToClientString.TryRefineText(lobby.LobbyData.nickName);
                            // Leader and level stats are written only when the nickname came from
                            // collected text, not when TryGetString succeeded.
                            data2.StatData.SetData(StatType.LDR, lobby.LobbyData.leaderContributionPoint);
                            data2.StatData.SetData(StatType.INT, lobby.LobbyData.level);

                            break;
                        }
                        else
                        {
                            yield return null;
                        }

                        yield return null;
                    }
                }

                // Equipment arrives as one '&'-separated string; empty pieces from doubled
                // separators are kept in the list.
                var arr = targetData.equips.Split('&');
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                foreach(var item in arr)
                {
                    list.Add(item);
                }

                data2.SetDisplayEquips(list);
            }
        }

        // lobby is used here without the null check applied above, so this line needs
        // Lobby.Instance to exist even when no account data was present.
        lobby.LobbyProgress = 100.0f;
        Lobby.IsPreLoadEnd = true;
        yield return null;
        yield return null;

        // 이제 끝
        yield break;
    }

    public override void Destory()
    {
    }
}
