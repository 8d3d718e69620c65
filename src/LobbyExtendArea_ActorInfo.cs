/*
 * Shows one actor model on lobbyActor and tracks its loading; the area has no environment of its
 * own. LoadActor clears the actor, stops any running load, stores the script and levels, and
 * starts ILoadActor. ILoadActor counts each Init in ASyncCounter and polls every 0.1 seconds until
 * the completion callbacks bring the count back to zero. When a callback finds the actor's
 * TryReLoad set, the next poll clears the actor and starts a fresh Init. UnloadActor, which the
 * base Clear reaches through ClearInstance, stops polling and resets the stored values.
 */
using System.Collections;
using GDS_ClientDefine;

//================================================================================
//
// Lobby extend area class - model hero info
//
//================================================================================

public partial class LobbyExtendArea_ActorInfo : LobbyExtendAreaBase
{
    //========================================================
    // Actor
    //========================================================

    public LobbyActor_Normal	lobbyActor;
    /// <summary>
    /// Number of Init calls whose completion callback has not yet come; IsASyncLoading is true
    /// while it is not zero.
    /// </summary>
    public	int ASyncCounter;

    //========================================================
    // Value
    //========================================================
    private GDS_ClientDefine.GDS_Actor      _actor_Script;

    private int                             _hero_lv;
    private int                             _awake_lv;

    private bool            fTryReload;
    /// <summary>
    /// Passed to each Init and then incremented, so successive loads get 1, 2, 3 and so on.
    /// </summary>
    private int             Sequence = 1;

    //========================================================
    //
    // Override method
    //
    //========================================================
    public override LobbyExtendAreaType GetExtendAreaType()
    {
        return LobbyExtendAreaType.ActorInfo;
    }

    /// <summary>
    /// 이 영역은 씬에 놓인 오브젝트만 쓰고 따로 읽는 환경이 없다.
    /// </summary>
    protected override void LoadEnvironment(out UnityEngine.GameObject _env_instance)
    {
        _env_instance = null;
    }

    protected override void InitInstance()
    {
    }

    protected override void ClearInstance()
    {
        UnloadActor();
    }

    //================================================================================
    //
    // Actor load, unload
    //
    //================================================================================
    public bool IsASyncLoading()
    { 
        if(ASyncCounter == 0 )
            return false;

        return true;
    }

    public void LoadActor( GDS_ClientDefine.GDS_Actor actor_script, int hero_lv, int awake_lv )
    {
        if (null != lobbyActor)
        {
            if (null != lobbyActor)
            {
                lobbyActor.Clear();
            }

                    // Ends an earlier ILoadActor so only one polling loop runs at a time.
                    StopAllCoroutines();

            _actor_Script = actor_script;

            _hero_lv = hero_lv;
            _awake_lv = awake_lv;

            StartCoroutine( ILoadActor() );
        }
    }

    IEnumerator ILoadActor()
    {
        if( null != lobbyActor )
        {
                ASyncCounter++;

                lobbyActor.Init( _actor_Script, _hero_lv, _awake_lv, 0, OnActorModelLoadComplete,false,false,Sequence++);
        }

        while (ASyncCounter != 0)
        {
            yield return new UnityEngine.WaitForSeconds(0.1f);

            if (fTryReload && _actor_Script != null)
            {
                fTryReload = false;

                // Counted before Init so the loop keeps polling until this reload's callback
                // arrives.
                ASyncCounter++;
                lobbyActor.Clear();
                lobbyActor.Init(_actor_Script, _hero_lv, _awake_lv, 0, OnActorModelLoadComplete,false,false,Sequence++);
            }
        }
    }

    void OnActorModelLoadComplete(LobbyActor _lobby_actor)
    {
        ASyncCounter--;

        // Only sets the flag; the reload itself waits for the coroutine's next poll.
        if (lobbyActor.TryReLoad)
            fTryReload = true;
    }

    public void UnloadActor()
    {
        fTryReload = false;

        StopAllCoroutines();
        _actor_Script = null;

        _hero_lv = 1;
        _awake_lv = 0;
                        
        if ( null != lobbyActor)
        {
            lobbyActor.Clear();
        }
    }
}
