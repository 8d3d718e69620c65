/*
 * Shows one actor for purchase and loads no environment. LoadActor passes the script and levels
 * straight to lobbyActor.Init without tracking completion. UnloadActor, also reached from the base
 * Clear through ClearInstance, clears the actor.
 */
using GDS_ClientDefine;

//================================================================================
//
// Lobby extend area class - buy hero
//
//================================================================================

public partial class LobbyExtendArea_BuyActor : LobbyExtendAreaBase
{
    // actor
    public LobbyActor_Normal	lobbyActor;

    //========================================================
    //
    // Override method
    //
    //========================================================
    public override LobbyExtendAreaType GetExtendAreaType()
    {
        return LobbyExtendAreaType.BuyActor;
    }

    /// <summary>
    /// 이 영역은 씬에 놓인 오브젝트만 쓰고 따로 읽는 환경이 없다.
    /// </summary>
    protected override void LoadEnvironment(out UnityEngine.GameObject _env_instance)
    {
        // A null environment makes the base Init skip its environment placement.
        _env_instance = null;
    }

    //--------------------------------------------------------
    protected override void InitInstance()
    {
    }

    //--------------------------------------------------------
    protected override void ClearInstance()
    {
        UnloadActor();
    }

    //================================================================================
    //
    // Actor load, unload
    //
    //================================================================================
    public void LoadActor(GDS_ClientDefine.GDS_Actor _actor_script, int actorLevel, int awakeLevel)
    {
        if (null != lobbyActor)
        {
            // No completion callback is given and the sequence value is always 1, so nothing here
            // knows when the model has finished loading.
            lobbyActor.Init( _actor_script, actorLevel, awakeLevel, 0, null, false, false, 1 );
        }
    }

    public void UnloadActor()
    {
        if (null != lobbyActor)
        {
            lobbyActor.Clear();
        }
    }
}
