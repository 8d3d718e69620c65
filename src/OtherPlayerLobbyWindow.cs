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
    protected override IEnumerator OnProcess_Open()
    {
        yield return null;

    }

    protected override IEnumerator OnProcess_Close()
    {
        // The cast yields null when the active scene is not a Lobby, so cleanup is skipped there.
        Lobby lobbyScene = SceneMgr.activeSceneScript as Lobby;

        if (null != lobbyScene)
        {

            lobbyScene.RemoveOtherPlayerEntity();
        }
        yield return null;
    }

}
