/*
 * Drives the login screen: it shows the build version, uses HiveSDKMgr's state to decide which of
 * the touch-to-continue and Hive login prompts are visible, and on a screen touch logs in to the
 * game server with a stored or newly made ID. OnProcess_Open subscribes to Hive state changes only
 * when useHive is on, and OnProcess_Close removes that subscription under the same check. The
 * packet handler is attached at touch time and detached once the account login is acknowledged.
 * After that, this window closes and the lobby scene loads; a new account goes to the nickname
 * window first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class LoginWindow : MainWindow, IPointerClickHandler
{
    public string       IntroPrefabPath;
    public Text         txtBuildVersion;
    public GameObject   btnHiveLogin;
    public GameObject   touchToHiveLogin;
    public GameObject   devLogin;
    private bool IsGoogleLogin = false;


    protected override WindowType GetWindowType() { return WindowType.loginWindow; }

    protected override void InitWindow()
    {
        // The intro prefab holds the title and login pictures for the current language.
        if( false == string.IsNullOrEmpty(IntroPrefabPath) )
        {
            // SetParent with false keeps the intro's local position, rotation and scale as set in
            // the prefab, instead of preserving its world placement.
            GameObject intro = GCManager.Instance.Load_AndInst(IntroPrefabPath, "Intro");
            intro.transform.SetParent(transform, false);

            LoadIntroImage introImage = intro.GetComponent<LoadIntroImage>();
            if( null != introImage )
            {
                introImage.SettingIntroImageType(LoadIntroType.Login);
            }
        }
    }

    void SetBuildVersion()
    {
        if( null != txtBuildVersion )
        {
            txtBuildVersion.text = Application.version;
        }
    }

    void UpdateContinueAlertState()
    {
        // Both prompts are recomputed together from the current Hive state, and each check logs
        // its inputs in debug builds.
        UIMgr.SetActive(touchToHiveLogin, isShowContinueButton());
        UIMgr.SetActive(btnHiveLogin, isShowHiveLoginButton());
    }

    /// <summary>
    /// Touch to start: logs in to the game server with the stored account, or as a new guest.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        // With Hive on, a touch counts only while the continue prompt shows, so no login starts
        // before the Hive flow reaches a state that allows it.
        if( HiveSDKMgr.useHive && false == isShowContinueButton() )
        {
            return;
        }

        string id = DataStorage.User.LoadID();
        if( string.IsNullOrEmpty(id) )
        {
            // A missing ID is replaced by a new GUID in "N" form (32 hex digits, no hyphens) and
            // saved, so later launches reuse the same guest ID.
            id = System.Guid.NewGuid().ToString("N");
            DataStorage.User.SaveID(id);
        }

        // Removing before adding keeps a single subscription when the screen is touched more than
        // once.
        NetworkMgr.eventRecvPacket -= OnRecvPacket;
        NetworkMgr.eventRecvPacket += OnRecvPacket;
        NetworkMgr.GetInstance().TryLogin(id, DataStorage.User.LoadPassward());
    }

    /// <summary>
    /// A new account first gets its nickname; once the account is logged in the lobby loads.
    /// </summary>
    void OnRecvPacket(ProtoDefine.GameProtocol.Protocol _protocol, int _error)
    {
        // A nonzero error code is ignored here and the handler stays subscribed, so a later retry
        // is still heard.
        if( 0 != _error )
        {
            return;
        }

        // A LOGIN_ACK while the network state is AccountRegister marks an account that has no
        // nickname yet.
        if( ProtoDefine.GameProtocol.Protocol.LOGIN_ACK == _protocol && NetState.AccountRegister == NetworkMgr.GetInstance().CurrentState )
        {
            UIMgr.OpenWindow(WindowType.createNickName);
        }
        else if( ProtoDefine.GameProtocol.Protocol.ACCOUNT_LOGIN_ACK == _protocol )
        {
            Debug.Log("[Login] " + GameServer.curGameServerName + " " + GameServer.curAuthServerAddress);
            // Only the account login ends the flow. The handler is detached first so no further
            // packets reach this closing window, then the nickname window and this window close
            // and the scene change follows.
            NetworkMgr.eventRecvPacket -= OnRecvPacket;
            UIMgr.CloseWindow(WindowType.createNickName);
            CloseWindow();
            LoadScene.GotoLobby();
        }
    }

    protected override IEnumerator OnProcess_Open()
    {
        SetBuildVersion();
        
        // Without Hive, the touch prompt always shows and the Hive button never does.
        if( HiveSDKMgr.useHive)
        {
            HiveSDKMgr.eventChangedHiveState += OnChangedHiveState;
            UpdateContinueAlertState();
        }
        else
        {
            UIMgr.SetActive(touchToHiveLogin, true);
            UIMgr.SetActive(btnHiveLogin, false);
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        if(HiveSDKMgr.useHive)
        {
            HiveSDKMgr.eventChangedHiveState -= OnChangedHiveState;
        }
		
        yield return null;
    }

    protected override void OnEscapeProcess()
    {

    }

    void OnChangedHiveState()
    {
        UpdateContinueAlertState();
    }

    /// <summary>
    /// Fills both flags from curState. At LoginFullBanner_End only continue is set. At
    /// SocialShow_End, auto login gives continue only, only-Hive login gives the Hive button only,
    /// and any other case gives both. Any other state leaves both false.
    /// </summary>
    void GetButtonState( out bool isAbleContinue, out bool isHiveLogin )
    {
        isAbleContinue  = false;
        isHiveLogin     = false;

        if(HiveSDKMgr.Instance.curState == HiveState.LoginFullBanner_End)
        {
            isAbleContinue  = true;
            isHiveLogin     = false;
        }
        else if(HiveSDKMgr.Instance.curState == HiveState.SocialShow_End)
        {
            bool autoLogin  = HiveSDKMgr.Instance.IsAble_AutoLogin();
            bool onlyHiveLogin  = HiveSDKMgr.Instance.IsOnlyHiveLogin();
            bool switchLogin    = HiveSDKMgr.Instance.IsSwitchLoginAuthType();

            if( autoLogin == false )
            {
                if( onlyHiveLogin == true )
                {
                    isAbleContinue  = false;
                    isHiveLogin     = true;
                }
                else
                {
                    isAbleContinue  = true;
                    isHiveLogin     = true;
                }
            }
            else
            {
                isAbleContinue  = true;
                isHiveLogin     = false;
            }

            if(Debug.isDebugBuild)
            {
                Debug.LogFormat( "isAbleContinue='{0}'\n isHiveLogin='{1}'\nautoLogin='{2}'\n, onlyHiveLogin='{3}'\n switchLogin='{4}'" , isAbleContinue.ToString(), isHiveLogin.ToString(), autoLogin.ToString(), onlyHiveLogin.ToString(), switchLogin.ToString() );
            }
        }

    }

    /// <summary>
    /// Continue shows at LoginFullBanner_End, or at SocialShow_End when neither auto login nor
    /// only-Hive login applies; every other state hides it.
    /// </summary>
    bool isShowContinueButton()
    {
        bool resultShow = false;

        if(HiveSDKMgr.Instance.curState == HiveState.SocialShow_End)
        {
            bool autoLogin  = HiveSDKMgr.Instance.IsAble_AutoLogin();
            bool onlyHiveLogin  = HiveSDKMgr.Instance.IsOnlyHiveLogin();

            if( autoLogin == false && onlyHiveLogin == false )
            {
                resultShow  = true;
            }
            
            if(Debug.isDebugBuild)
            {
                Debug.LogFormat( "isShowContinueButton='{0}', autoLogin='{1}', onlyHiveLogin='{2}'", resultShow.ToString(), autoLogin, onlyHiveLogin );
            }
        }
        else if(HiveSDKMgr.Instance.curState == HiveState.LoginFullBanner_End)
        {
            resultShow  = true;
        }

        return resultShow;
    }

    /// <summary>
    /// The Hive login button shows only at SocialShow_End, and only when the login type can be
    /// switched or only Hive login is allowed. Example: SocialShow_End with onlyHiveLogin true
    /// hides continue and shows this button, so screen touches are ignored until the Hive state
    /// changes.
    /// </summary>
    bool isShowHiveLoginButton()
    {
        bool resultShow = false;

        if(HiveSDKMgr.Instance.curState == HiveState.SocialShow_End)
        {
            bool switchLogin    = HiveSDKMgr.Instance.IsSwitchLoginAuthType();
            bool onlyHiveLogin  = HiveSDKMgr.Instance.IsOnlyHiveLogin();

            if( switchLogin == true || onlyHiveLogin == true )
            {
                resultShow      = true;
            }
            
            if(Debug.isDebugBuild)
            {
                Debug.LogFormat( "isShowHiveLoginButton='{0}', autoLogin='{1}', onlyHiveLogin='{2}'", resultShow.ToString(), switchLogin, onlyHiveLogin );
            }
        }

        return resultShow;
    }
}
