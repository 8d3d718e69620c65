using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Window for viewing another player's lobby; closing it removes that player's entity from the
/// active lobby scene.
/// </summary>
public class OtherPlayerLobbyWindow : MainWindow
{
    public UIAssetIcon actorImage;
    public  Text nickName;
    public Text accountLevel;

    protected override WindowType GetWindowType()
    {
        return WindowType.otherPlayerLobby;
    }
    public override LobbyViewType GetLobbyViewType()
    {
        return LobbyViewType.Default_FixedCamera;
    }
    protected override void InitWindow()
    {
        
    }
    /// <summary>
    /// Waits for the visited player's team reply, stands the team in the lobby and shows the
    /// player.
    /// </summary>
    protected override IEnumerator OnProcess_Open()
    {
        while (NetworkMgr.GetInstance().isRequestingStatus())
        {
            yield return null;
        }

        LoadTask_OtherPlayerLobby task = new LoadTask_OtherPlayerLobby();
        yield return StartCoroutine(task.OnProcess());
        task.Destory();

        BattleUserAccountData userData = LobbyMgr.Instance.otherPlayerLobbyData.userData;
        if (null != actorImage)
        {
            actorImage.LoadActorIcon(userData.profileActorID, false);
        }
        if (null != nickName)
        {
            nickName.text = userData.nickName;
        }
        if (null != accountLevel)
        {
            accountLevel.text = string.Format("Lv.{0}", userData.accountLevel);
        }
    }

    /// <summary>
    /// The visit ends: the lobby shows the player's own team again.
    /// </summary>
    protected override IEnumerator OnProcess_Close()
    {
        // Null when no lobby is loaded, so cleanup is skipped there.
        Lobby lobbyScene = FindObjectOfType<Lobby>();

        if (null != lobbyScene)
        {

            lobbyScene.RemoveOtherPlayerEntity();
        }

        LobbyMgr.Instance.otherPlayerLobbyData.isOn = false;
        NetworkMgr.GetInstance().ChangeState(NetworkFSM_Lobby.Instance);
        yield return null;
    }

}
