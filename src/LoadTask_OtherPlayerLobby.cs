using System.Collections;
using UnityEngine;

/// <summary>
/// 겟 부가정보
/// </summary>
public sealed class LoadTask_OtherPlayerLobby : LoadTask
{
    public LoadTask_OtherPlayerLobby() : base(LoadTaskType.Custom) { }

    /// <summary>
    /// Stands the visited player's team (LobbyMgr's other player data, from the team reply) in the
    /// lobby's actor slots, then moves the network into the visit state.
    /// </summary>
    public override IEnumerator OnProcess()
    {
        Lobby lobby = Object.FindObjectOfType<Lobby>();
        OtherPlayerLobbyData otherPlayer = LobbyMgr.Instance.otherPlayerLobbyData;

        if (true == otherPlayer.isOn)
        {
            // 로비로 넘겨줄 데이터 확보
            {
                if (null != lobby)
                {
                    lobby.LoadLobbyActorList(otherPlayer.actorTeamList);
                }
            }

            yield return null;
        }

        NetworkMgr.GetInstance().ChangeState(NetworkFSM_OtherPlayerLobby.Instance);
        OnTaskDone();

        // 이제 끝
        yield break;
    }

    public override void Destory()
    {
    }
}
