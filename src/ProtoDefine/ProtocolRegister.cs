using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoNet;

namespace ProtoDefine.GameProtocol
{
    /// <summary>
    /// The one place where every C2S/S2C pair gets its protocol id (ProtoTypeId.SetPair), the
    /// receiver its response is handed to, and its error handler (NetworkErrorHandler). Each pair is
    /// also kept by id, so a response can be read without knowing its type in advance.
    /// </summary>
    public static class ProtocolRegister
    {
        public class Entry
        {
            public Type requestType;
            public Type responseType;
            public Func<PacketStream, IExtensible> parse;
            public Action<IExtensible> recv;
        }

        static readonly Dictionary<int, Entry> _entries = new Dictionary<int, Entry>();
        static bool _registered;

        public static void Register()
        {
            // Called by the client and by the server stand-in, which may share one process.
            if (_registered)
                return;
            _registered = true;

            // Account
            SetPair<C2S_Login, S2C_Login>(Protocol.LOGIN_ACK, res => NetworkMgr.GetInstance().Recv_Login(res));
            SetPair<C2S_AccountRegister, S2C_AccountRegister>(Protocol.ACCOUNT_REGISTER_ACK, res => NetworkMgr.GetInstance().Recv_AccountRegister(res));
            SetPair<C2S_AccountLogin, S2C_AccountLogin>(Protocol.ACCOUNT_LOGIN_ACK, res => NetworkMgr.GetInstance().Recv_AccountLogin(res));
            SetPair<C2S_AccountChangePushOption, S2C_AccountChangePushOption>(Protocol.ACCOUNT_CHANGE_PUSH_OPTION_ACK, res => NetworkMgr.GetInstance().Recv_AccountChangePushOption(res));
            NetworkErrorHandler.Registe<S2C_Login>((int)Protocol.LOGIN_ACK, (protocol, error, res) => NetworkMgr.GetInstance().OnLoginError(protocol, error));
            NetworkErrorHandler.Registe<S2C_AccountRegister>((int)Protocol.ACCOUNT_REGISTER_ACK, (protocol, error, res) => NetworkMgr.GetInstance().OnLoginError(protocol, error));
            NetworkErrorHandler.Registe<S2C_AccountLogin>((int)Protocol.ACCOUNT_LOGIN_ACK, (protocol, error, res) => NetworkMgr.GetInstance().OnLoginError(protocol, error));

            // Lobby
            SetPair<C2S_OtherPlayerTeam, S2C_OtherPlayerTeam>(Protocol.OTHER_PLAYER_TEAM_ACK, null);

            // Arena
            SetPair<C2S_PVPRankingInfo, S2C_PVPRankingInfo>(Protocol.PVP_RANKING_INFO_ACK, null);
            SetPair<C2S_PVPMatchList, S2C_PVPMatchList>(Protocol.PVP_MATCH_LIST_ACK, null);
            SetPair<C2S_PlayPVPFinish, S2C_PlayPVPFinish>(Protocol.PLAY_PVP_FINISH_ACK, null);
            SetPair<C2S_PVPMatchInfo, S2C_PVPMatchInfo>(Protocol.PVP_MATCH_INFO_ACK, null);
            SetPair<C2S_PVPHistoryList, S2C_PVPHistoryList>(Protocol.PVP_HISTORY_LIST_ACK, null);
            SetPair<C2S_PVMRankingInfo, S2C_PVMRankingInfo>(Protocol.PVM_RANKING_INFO_ACK, null);
            SetPair<C2S_PVMMatchList, S2C_PVMMatchList>(Protocol.PVM_MATCH_LIST_ACK, null);
            SetPair<C2S_PlayPVMFinish, S2C_PlayPVMFinish>(Protocol.PLAY_PVM_FINISH_ACK, null);
            SetPair<C2S_PVMMatchInfo, S2C_PVMMatchInfo>(Protocol.PVM_MATCH_INFO_ACK, null);
            SetPair<C2S_PVMHistoryList, S2C_PVMHistoryList>(Protocol.PVM_HISTORY_LIST_ACK, null);
            SetPair<C2S_TeamPVPRankingInfo, S2C_TeamPVPRankingInfo>(Protocol.TEAMPVP_RANKING_INFO_ACK, null);
            SetPair<C2S_PlayTeamPVPStartMatch, S2C_PlayTeamPVPStartMatch>(Protocol.PLAY_TEAMPVP_START_MATCH_ACK, null);
            SetPair<C2S_PlayTeamPVPFinish, S2C_PlayTeamPVPFinish>(Protocol.PLAY_TEAMPVP_FINISH_ACK, null);
            SetPair<C2S_TeamPVPHistoryList, S2C_TeamPVPHistoryList>(Protocol.TEAMPVP_HISTORY_LIST_ACK, null);
            SetPair<C2S_PlayPVWStartMatch, S2C_PlayPVWStartMatch>(Protocol.PLAY_PVW_START_MATCH_ACK, null);
            SetPair<C2S_PlayPVWFinish, S2C_PlayPVWFinish>(Protocol.PLAY_PVW_FINISH_ACK, null);
            SetPair<C2S_PVWHistoryList, S2C_PVWHistoryList>(Protocol.PVW_HISTORY_LIST_ACK, null);

            // Expedition
            SetPair<C2S_ExpeditionInfo, S2C_ExpeditionInfo>(Protocol.EXPEDITION_INFO_ACK, null);
            SetPair<C2S_PlayExpeditionGameStart, S2C_PlayExpeditionGameStart>(Protocol.PLAY_EXPEDITION_GAME_START_ACK, null);
            SetPair<C2S_ExpeditionSupplyUpgrade, S2C_ExpeditionSupplyUpgrade>(Protocol.EXPEDITION_SUPPLY_UPGRADE_ACK, null);
            SetPair<C2S_PlayExpeditionGiveup, S2C_PlayExpeditionGiveup>(Protocol.PLAY_EXPEDITION_GIVEUP_ACK, null);
            SetPair<C2S_PlayExpeditionStageContinue, S2C_PlayExpeditionStageContinue>(Protocol.PLAY_EXPEDITION_STAGE_CONTINUE_ACK, null);

            // Assessment
            SetPair<C2S_HeroCommunity_List, S2C_HeroCommunity_List>(Protocol.HERO_COMMUNITY_LIST_ACK, null);
        }

        /// <summary>
        /// Pairs TReq with TRes under id. recv, if given, takes each response that arrives without
        /// an error; a response with an error goes to NetworkErrorHandler instead.
        /// </summary>
        static void SetPair<TReq, TRes>(Protocol id, Action<TRes> recv) where TReq : IExtensible where TRes : IExtensible
        {
            ProtoTypeId.SetPair<TReq, TRes>((int)id);

            Entry entry = new Entry();
            entry.requestType = typeof(TReq);
            entry.responseType = typeof(TRes);
            entry.parse = stream => ProtoSerializer.Deserialize<TRes>(stream);
            _entries[(int)id] = entry;

            if (recv != null)
                AddRecv<TRes>(id, recv);
        }

        /// <summary>
        /// Adds another receiver to a pair already set; receivers run in the order added.
        /// </summary>
        static void AddRecv<TRes>(Protocol id, Action<TRes> recv) where TRes : IExtensible
        {
            _entries[(int)id].recv += res => recv((TRes)res);
        }

        /// <summary>
        /// The pair registered under id, or null.
        /// </summary>
        public static Entry Find(int id)
        {
            Entry entry;
            _entries.TryGetValue(id, out entry);
            return entry;
        }
    }
}
