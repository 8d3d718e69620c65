/*
 * Runs the startup load as one coroutine: it shows the server select window, brings up
 * AssetBundleManager, fetches bundle version and patch data, loads the required and config
 * bundles, runs the HiveSDKMgr login steps when useHive is set, then checks the game and chat
 * server addresses before calling OnTaskDone. Each step is a nested coroutine started through the
 * private StartCoroutine wrapper and awaited with yield return, so steps run strictly one after
 * another. Message boxes pause the flow through bool fields that their callbacks clear.
 * ParseConfig turns the config text into issue and service values and refills the GameServer and
 * ChatNetworkMgr server tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임 운영 데이터 불러오기
/// </summary>
public sealed partial class LoadTask_GameInitialize : LoadTask
{
    /// <summary>
    /// Gates the device exclusion check in OnProcess; being a const true, that block is always
    /// entered.
    /// </summary>
    private const bool EXCLUDE_CHINESE_ANDROID = true;
    public const string CONFIG_FILENAME = "config.json";
    private const long MAX_CACHE_DISK_SPACE = 1572864000L;

    public LoadTask_GameInitialize() : base(LoadTaskType.Initialize) { }
    /// <summary>
    /// Set true while the excluded device message box is open; OnNotify_ExcludeDevice clears it,
    /// which releases the wait loop in OnProcess.
    /// </summary>
    private bool _waitExcludeDeviceCheck = false;
    /// <summary>
    /// Reset to true at the start of each Init_Config pass; OnNotify_ConfigParsing clears it so the
    /// retry wait can end.
    /// </summary>
    private bool _waitRetryConfigParsing = true;
    /// <summary>
    /// Cleared by MsgBoxEvent_Off_ChatServer when its message box is answered.
    /// </summary>
    private bool notifyUnableChattingPopup = false;

    /// <summary>
    /// True while the interrupted patch prompt waits for an answer; MsgBoxEvent_ContinueDownload
    /// clears it whether the answer is Yes or No.
    /// </summary>
    private bool _isPauseProcess_ForContinueDownload = false;

    private Dictionary<string, AssetBundleData_Patch> _patch_dic;
    private string[] _all_bundles;
    private int _total_bundle_count;
    private int _max_download_count;
    private int _download_file_size;
    private float _once_progress = 1f;

    /// <summary>
    /// Each yield return StartCoroutine waits for the nested step to finish, so later steps can
    /// rely on earlier ones: the config bundle is read only after the second AssetBundleManager
    /// initialization, and the server URL checks run after Init_Config has filled GameServer. The
    /// only early exit is the excluded device path, which quits the game.
    /// </summary>
    public override IEnumerator OnProcess()
    {
        // 시스템 초기화 오브젝트 찾기
        string boot_name = "UIRoot[Initialize]";
        // Reuses an existing boot object found by name, so a later run of this task does not
        // create a second one.
        GameObject system_obj = GameObject.Find(boot_name);
        if (null == system_obj)
        {
            string boot_path = "Assets/__GameData/_LH/Resources/[Prefab]/System";
            // The instance is renamed to boot_name so that GameObject.Find on a later run matches
            // it.
            system_obj = GCManager.Instance.Load_AndInst(boot_path, boot_name);
            system_obj.name = boot_name;
            // Kept across scene loads, which is what lets the lookup above find it again.
            GameObject.DontDestroyOnLoad(system_obj);
        }

        // The search includes inactive children; a missing component only logs a warning and the
        // load goes on.
        SystemInitializeObject system_initialize = system_obj.GetComponentInChildren<SystemInitializeObject>(true);
        if (null == system_initialize)
        {
            Debug.LogWarning("SystemInitializeObject script not found");
        }
        
        // 서버 셀렉션 창 노출
        yield return StartCoroutine(ShowGameServerSelectWindow());

        // 유니티 번들 시스템 초기화
        while (false == AssetBundleManager.IsLoadSuccess())
        {
            // Each failed pass wipes the Unity cache and rebuilds AssetBundleManager from scratch,
            // then waits a frame before testing IsLoadSuccess again; there is no retry limit, so
            // this loop runs until a load succeeds.
            UnityEngine.Caching.CleanCache();
            UnityEngine.Caching.ResetNoBackupFlags();
            AssetBundleManager.Destroy();
            AssetBundleManager.ResetLoadSuccessFlag();
            AssetBundleManager.Initialize();

            yield return null;
        }
        // Initialization can finish a frame later, so it gets one more frame; a manager that is
        // still uninitialized is only logged.
        if (false == AssetBundleManager.IsInitialized)
        {
            yield return null;

            if (false == AssetBundleManager.IsInitialized)
            {
                Debug.LogWarning("AssetBundleManager initialized fail!!");
            }
        }

        // 스트리밍 에러 얻기, 체크 끝나면 삭제 처리 되도록 유도
        bool isSkip_ApplyUpdateBunles = false;
        // Tries the bundle version download first; CheckStreamingAssets then always loads that
        // data from local storage.
        yield return StartCoroutine(CheckStreamingAssets());
        yield return null;

        // 조각 다운로드 진행 중이었는지 확인
        bool isContinueDownload = SimpleFrag.IsDownloading();
        // When a fragment download was interrupted, a Yes/No box asks about it and the flow waits
        // until the callback clears the pause flag; both answers continue the same way.
        if (true == isContinueDownload)
        {
            _isPauseProcess_ForContinueDownload = true;
            SystemMessageManager.Instance.ShowMessageBox(SystemMessageManager.Instance.GetLocalizeString("interrupted_patch_message"),
                SystemMessageManager.Instance.GetLocalizeString("interrupted_patch_title"),
                MsgBoxEvent_ContinueDownload, SystemMessageManager.EMessageBoxTpye.YesNo);

            while (true == _isPauseProcess_ForContinueDownload)
            {
                yield return null;
            }
        }

        // 백그라운드 다운로드 URL이 있는지 확인해서 따로 로드하고, 실제로 이 시점부터 강제로 청소함
        // 그런데 자동미식별방지 함수인 SafeFileStream에는 인터넷단절때 파일 사이즈 0으로 밀고 시작하는 코드 있어서
        // 이미 받은 백그라운드 파일들 전부 삭제된는 케이스가 있음...
        if (EBackgroundData.HasURL() == true && isContinueDownload == false)
        {
            // Skipped while a fragment download is being resumed. The callback only logs the
            // result; the wait below is what holds the flow until background data stops
            // downloading.
            EBackgroundData.TryLoad_FromLocal(_AnyResult =>
            {
                if (_AnyResult == true)
                {
                    Util.Log("[LobbyTask_ChangeLobby] Success..");
                }
                else
                {
                    Util.Log("[LobbyTask_ChangeLobby] False..");
                }
            });

            while (true == EBackgroundData.IsDownloading)
            {
                yield return null;
            }
        }

        // 번들 버전 데이터 받기
        if (false == isSkip_ApplyUpdateBunles)   // 바로 직전에 patch_list는 다운로드 되었음. 2번 받을 필요 없음.
        {
            // RetryCount bounds the retry loops of later steps, such as Init_IndispensableManager,
            // Init_Config and the server URL checks.
            AssetBundleManager.RetryCount = 10;
            yield return StartCoroutine(Init_LoadIndispensableBundle());
            yield return null;

            // 스크립트파일 체크
            if (false == NGUITools.IsSimulator())
            {
                // The script version check runs only when not on the simulator.
                yield return StartCoroutine(Init_CheckScriptVersion());
                yield return null;
            }
        }

        yield return null;



        // 인디스팬서블리스트를 다운 받으면... 번들정보를 파싱 가능..
        // 그래서 AssetBundleManager를 한번 더 초기화 해야함
        AssetBundleManager.Destroy();
        // Same reset order as the startup loop above, but done once here without checking
        // IsLoadSuccess afterwards.
        AssetBundleManager.ResetLoadSuccessFlag();
        AssetBundleManager.Initialize();

        // 다시 다운 해야할 목록 받기
        AssetBundleManager.RetryCount = 10;
        // Loads the required bundles again against the rebuilt manager, for up to RetryCount
        // passes.
        yield return StartCoroutine(Init_IndispensableManager());
        yield return null;

        // Missing config or manifest bundles only produce warnings here; Init_Config later loads
        // the config bundle and reads its text.
        if (false == AssetBundleManager.Contains(Definition.BUILD_CONFIG))
        {
            Debug.LogWarning("'config' bundle not found");
        }
        if (false == AssetBundleManager.Contains(Definition.ASSETBUNDLE_MANIFEST_NAME))
        {
            Debug.LogWarning("manifest bundle not found");
        }

        // Patch list loading follows the same try-then-load-locally pattern as
        // CheckStreamingAssets.
        yield return StartCoroutine(Init_PatchList());
        yield return null;

        // 하이브에서 쓰는 서버 지역 코드값(대륙쪽과 동일, 해외 GEO-IP쪽과 혼합)
        yield return StartCoroutine(Init_CountryByIpAddress());
        // 하이브에서 제외 지역 체크
        yield return StartCoroutine(Check_ExcludeCountry());

        // 하이브
        if (true == HiveSDKMgr.useHive)
        {
            // 0.70 plus 0.15 gives 0.85, the progress ceiling handed to Init_Hive.
            float progress = 0.70f + 0.15f;
            // 하이브는 시작 시점에서 메모리 누수가 큼
            yield return StartCoroutine(Init_Hive(progress));

            // 하이브 SocialShow 호출, ExportEnvKeyPool() 등등 => Login 하고 하면 내부적으로 메모리 누수 생김..
            yield return StartCoroutine(Init_HiveSocialShow());
        }

        // config.json 체크
        yield return StartCoroutine(Init_Config());
        yield return null;

        // 실제 장치 예외 체크
        if (true == EXCLUDE_CHINESE_ANDROID)
        {
            string deviceName;
            // When a device is flagged, the message box shows its name and the task waits for an
            // answer; either answer leads to releasing AssetBundleManager and quitting the game.
            if (IsExcludeDevice(out deviceName))
            {
                _waitExcludeDeviceCheck = true;
                SystemMessageManager.Instance.ShowMessageBox(
                    SystemMessageManager.Instance.GetLocalizeString("8865") + deviceName,
                    SystemMessageManager.Instance.GetLocalizeString("8864"),
                    OnNotify_ExcludeDevice,
                    SystemMessageManager.EMessageBoxTpye.YesNo);

                while (true == _waitExcludeDeviceCheck)
                {
                    yield return null;
                }

                Util.Log("LOG: Quit");

                // 에셋 번들 구조체는 모두 할당을 해제한다.
                AssetBundleManager.Destroy();

                // 게임 종료.
                GameSupport.GameQuit();
                // Ends the coroutine without calling OnTaskDone.
                yield break;
            }
        }

        // 게임서버, 채팅서버 체크
        yield return StartCoroutine(Init_CheckGameserverURL());
        // Waits through _IsTaskRunning until AuthServer reports no request in progress.
        while (_IsTaskRunning(TASK_TYPE.AUTH_SERVER))
        {
            yield return null;
        }

        // 채팅 서버 false인 경우 강제로 off시키기 위함
        // 단, 튜토리얼 전투는 채팅 연결 필요 없으니 넘김
        {
            // Looks for an active object named LoadTask that carries a WorldLoadTask; when there
            // is none, the chat server check always starts.
            var _temp = GameObject.Find("LoadTask");
            if (_temp != null && _temp.activeInHierarchy == true)
            {
                var _wData = _temp.GetComponent<WorldLoadTask>();

                if (PATH.IsCurrentStoryPath(_wData.level_file) == false || PATH.IsTutorialStory(_wData.level_file) == false)
                {
                    // The chat check is started but not awaited, so it runs alongside the steps
                    // below.
                    StartCoroutine(Init_CheckChatServerURL());
                }
            }
            else
            {
                StartCoroutine(Init_CheckChatServerURL());
            }
        }

        yield return null;

        // The progress argument is 0.82 on the production server and 0.61 otherwise.
        yield return StartCoroutine(Init_CheckBundleVersionInStore(GameServer.IsProductionServer() ? 0.82f : 0.61f));
        // 이곳은 업데이트가 완료된 시점이기 때문에 PC에서 resource.data 파일을 덮어쓸 수가 있는 시점임

        // 어드레서블 인증서버 어사인
        GameAR.Ref.SetEnv_OnceAuthServer_AtAppInit();

        // Reached only after every step above has returned; the excluded device path never gets
        // here.
        OnTaskDone();

    }

    /// <summary>
    /// On teardown, when auto login or only-hive login applies and the social show step has
    /// finished, switches HiveSDKMgr to AutoLogin_TryForce and starts the normal login; in any
    /// other state it does nothing.
    /// </summary>
    public override void Destory()
    {
        if (true == HiveSDKMgr.useHive)
        {
            if (true == HiveSDKMgr.Instance.IsAble_AutoLogin() || true == HiveSDKMgr.Instance.IsOnlyHiveLogin())
            {
                if (HiveSDKMgr.Instance.curState == HiveState.SocialShow_End)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("LoadTask_GameInitialize::Destroy()");
                    }

                    // The state is set before Call_NormalLogin, so the login starts with
                    // AutoLogin_TryForce already in place.
                    HiveSDKMgr.Instance.curState = HiveState.AutoLogin_TryForce;
                    HiveSDKMgr.Instance.Call_NormalLogin();
                }
            }
        }
    }

    /// <summary>
    /// Adds a UI root and the server select prefab under it, then waits while the static
    /// ServerSelectBox.show flag stays true. Afterwards it lets the root bounce run for at most one
    /// second of unscaled time, then disables the bounce and hides the box.
    /// </summary>
    private System.Collections.IEnumerator ShowGameServerSelectWindow()
    {
        GameObject uiRoot = NGUITools.AddChild(null, Resources.Load("UI/csUIRoot") as GameObject);

        ServerSelectBox serverSelectBox;
        if (uiRoot != null)
        {
            GameObject buttonRoot = NGUITools.AddChild(uiRoot, Resources.Load("UI/ServerSelect") as GameObject);
            // Places the box 100 units above the root's center.
            buttonRoot.transform.localPosition = new Vector3(0, 100, 0);
            serverSelectBox = buttonRoot.GetComponent<ServerSelectBox>();
        }
        else
        {
            // Without a root no box is created, but the wait on ServerSelectBox.show below still
            // runs.
            serverSelectBox = null;
        }

        while (ServerSelectBox.show)
        {
            yield return null;
        }

        if(serverSelectBox != null)
        {
            // 이미 FindRoot로 루트찾고 Bounce 처리 중이라면 array index out of range 에러 발생할 수 있음
            float _time = 0.0f;
            // Example: at 60 frames per second, about 60 frames pass before the one second cap
            // ends the wait.
            while(serverSelectBox.rootBounce.enabled == true && _time < 1.0f)
            {
                _time += Time.unscaledDeltaTime;
                yield return null;
            }
            serverSelectBox.rootBounce.enabled = false;
            NGUITools.SetActive(serverSelectBox.gameObject, false);
        }
    }

    /// <summary>
    /// Tries the bundle version download up to 5 times, waiting out each try, and stops early on an
    /// error or once a URL exists; it then always loads the local data. With the EBundleVersion
    /// below, TryDownload records an error at once, so the first pass breaks.
    /// </summary>
    private IEnumerator CheckStreamingAssets()
    {
        for (int MAX_TRY = 0, TRY_South_Korea = 5; MAX_TRY < TRY_South_Korea; ++MAX_TRY)
        {
            EBundleVersion.TryDownload(GameServer.countryCode);
            yield return null;

            while (true == EBundleVersion.IsTryRunning)
            {
                yield return null;
            }

            if (true == EBundleVersion.HasErrorString())
            {
                break;
            }
            else if (true == EBundleVersion.HasURL())
            {
                break;
            }
        }

        EBundleVersion.TryLoad_FromLocal();

        yield return null;
    }

    /// <summary>
    /// Expects exactly three non-empty lines: build info, game DB hash and script info. Splitting
    /// on both CR and LF with empty entries removed treats CRLF and LF text alike; for example
    /// "a\r\nb\r\nc" gives three lines. The third line is only checked for emptiness. Any other
    /// shape, or an exception, sets both outputs to null and returns false.
    /// </summary>
    private bool ParseGameDBScriptVersion(string _info, out string _build_info, out string _gamedb_hash)
    {
        try
        {
            if (false == string.IsNullOrEmpty(_info))
            {
                string[] lines = _info.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (3 == lines.Length)
                {
                    _build_info = lines[0];
                    _gamedb_hash = lines[1];
                    string script_info = lines[2];
                    if (false == string.IsNullOrEmpty(_build_info) &&
                        false == string.IsNullOrEmpty(_gamedb_hash) &&
                        false == string.IsNullOrEmpty(script_info))
                    {
                        return true;
                    }
                }
            }
        }
        catch
        {
        }

        _build_info = null;
        _gamedb_hash = null;
        return false;
    }

    /// <summary>
    /// Splits on '/' and accepts only three non-empty parts; for example "Android/1.2.3/live" gives
    /// platform Android, version 1.2.3 and release live. Empty segments are dropped, so "a//b/c"
    /// also yields three parts. Otherwise all outputs are null and it returns false.
    /// </summary>
    private bool ParseBuildInfo(string _build_info, out string _platform, out string _bundle_version, out string _releaseName)
    {
        try
        {
            if (false == string.IsNullOrEmpty(_build_info))
            {
                string[] parts = _build_info.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (3 == parts.Length)
                {
                    _platform = parts[0];
                    _bundle_version = parts[1];
                    _releaseName = parts[2];
                    if (false == string.IsNullOrEmpty(_platform) &&
                        false == string.IsNullOrEmpty(_bundle_version) &&
                        false == string.IsNullOrEmpty(_releaseName))
                    {
                        return true;
                    }
                }
            }
        }
        catch
        {
        }

        _platform = null;
        _bundle_version = null;
        _releaseName = null;
        return false;
    }

    /// <summary>
    /// Both Yes and No release the wait in OnProcess; the answer itself is not read.
    /// </summary>
    private void MsgBoxEvent_ContinueDownload(bool _is_ok)
    {
        _isPauseProcess_ForContinueDownload = false;
    }

    private IEnumerator SetNoBackupStreamingAsset()
    {
        yield return null;
    }

    /// <summary>
    /// Repeats TryLoadIndispensable up to RetryCount times, waiting out each try, and stops once
    /// GetDownloadingCount reaches zero. A pass that still has downloads pending waits 0.01 s and
    /// then 0.5 s before the next try; with RetryCount 10, that adds at most about 5.1 s of waiting
    /// beyond the downloads themselves.
    /// </summary>
    private IEnumerator Init_IndispensableManager()
    {
        int retryCount;
        for (retryCount = 0; retryCount < AssetBundleManager.RetryCount; ++retryCount)
        {
            // 필수 다운로드에 관해서만 Platform & Version 확정이 바인딩 된 상태, 기타 턴에선 미확정인 상태
            // 필수 객체들에 관한 URL 등록 예약까지 마침
            AssetBundleManager.TryLoadIndispensable();

            // 이하 대기는 모든 필수 로드 시점에서 대기한다
            while (true == AssetBundleManager.IsTryRunning)
            {
                yield return null;
            }

            if (0 == AssetBundleManager.GetDownloadingCount())
            {
                break;
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Same pattern as CheckStreamingAssets, applied to PatchList: up to 5 forced tries that stop
    /// on an error or a URL, followed by a local load that always runs.
    /// </summary>
    private IEnumerator Init_PatchList()
    {
        // 패치 정보 로드
        for (int MAX_TRY = 0, TRY_South_Korea = 5; MAX_TRY < TRY_South_Korea; ++MAX_TRY)
        {
            // ↑위와 같이 국가별로 엔진저장소가 주기적 변경 되기에 PatchList를 강제로 처리
            PatchList.TryLoad(true);
            yield return null;

            while (true == PatchList.IsTryRunning)
            {
                yield return null;
            }

            if (true == PatchList.HasErrorString())
            {
                break;
            }
            else if (true == PatchList.HasURL())
            {
                break;
            }
        }

        PatchList.TryLoad_FromLocal();

        yield return null;
    }

    /// <summary>
    /// When HiveSDKMgr.useHive is set, it requests a country lookup and copies the country field of
    /// the JSON reply into GameServer.countryCode. The wait gives up after 20 seconds without a
    /// change in progress, and the timer resets whenever progress moves. After the lookup, the
    /// method sets countryCode to CN, unless the timeout's yield break has already ended it.
    /// </summary>
    public IEnumerator Init_CountryByIpAddress()
    {
        if (true == HiveSDKMgr.useHive)
        {
            string geoIP_URL = string.Empty;

            geoIP_URL = "http://test.geoip.example/api/ip_country.php";

            float delaySeconds = 0.0f;
            float lastProgress = 0.0f;

            WWW www = new WWW(geoIP_URL);
            while (false == www.isDone)
            {
                // 진행도가 변경된다면 즉 0.00이 아닌 값이 온다면 서버와의 커넥션은 성공한 것으로 간주
                // 이는 진행도가 1이 될때까지 기다린다는 의미로 받아들일 수 있습니다.
                if (lastProgress != www.progress) 
                {
                    lastProgress = www.progress;
                    delaySeconds = 0.0f;
                }
                else // 진행도 변화 없이 20초가 지나면 연결이 종료된걸로 보고 에러 처리
                {
                    delaySeconds += Time.unscaledDeltaTime;
                }

                // Example: with progress stuck at 0.3, unscaled frame times add up until 20
                // seconds have passed, then the coroutine ends without touching countryCode.
                if (20.0f <= delaySeconds)
                {
                    yield break;
                }
                yield return null;
            }

            SimpleJSON.JSONNode node = null;
            // A parse exception is logged and leaves node null, so countryCode is not taken from
            // the reply.
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.LogFormat("geoip='{0}'", www.text);
                try
                {
                    node = SimpleJSON.JSON.Parse(www.text);
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex);
                    node = null;
                }
            }

            if(true== www.isDone)
            {
                www.Dispose();
            }
            if (null != node)
            {
                GameServer.countryCode = node["country"];
            }
        }

        // Jenkins Build에서 GEO-IP 호출이 되지 않을 경우를 대비해서 하드코딩
        GameServer.countryCode = "CN";
    }

    private IEnumerator Check_ExcludeCountry()
    {
        yield return null;
    }

    #region (file) LoadTask_GameInitialize.Hive
    /// <summary>
    /// After any visible toast has been given its interval and closed, it makes one auto login
    /// attempt when auto login or only-hive login applies. The state is forced to
    /// AutoLogin_TryForce, Call_IsAblePlay starts the check, and the coroutine waits while
    /// IsTry_AutoLogin holds. Each resulting state sets isReinitalizeHive from the same two checks.
    /// The loop ends after its first pass whatever the outcome.
    /// </summary>
    private IEnumerator Init_Hive(float maxProgress)
    {
        // 옵션 타입에 따른 처리가 필요하다.
        // 1. 내용값을 확장에서 유니티로 옮길 수 있는지..
        // 2. 최신값을 가지는 경우 Hive로만 처리할지 AssetBundle도 건드릴지..
        // 3. ... 등등

        if (true == ToastManager.Instance.IsShow())
        {
            // Waits s_toastInterval before closing the toast that is showing.
            yield return new WaitForSeconds(ToastManager.s_toastInterval);
            ToastManager.Instance.Close();
        }

        int retryCount = 10;

        string errorStr = string.Empty;
        for (int i = 0; i < retryCount; ++i)
        {
            if (true == HiveSDKMgr.Instance.IsAble_AutoLogin() ||
                true == HiveSDKMgr.Instance.IsOnlyHiveLogin())
            {
                // 1. 자동 로그인 체크
                HiveSDKMgr.Instance.curState = HiveState.AutoLogin_TryForce;
                HiveSDKMgr.Instance.Call_IsAblePlay();
                while (HiveSDKMgr.Instance.IsTry_AutoLogin())
                {
                    yield return null;
                }

                //자동로그인 실패했다면 다시 초기화
                if(HiveSDKMgr.Instance.curState == HiveState.AutoLogin_Fail)
                {
                    // Fail, Stop, Try and all other states set the flag the same way; only the
                    // logged warnings differ.
                    HiveSDKMgr.Instance.isReinitalizeHive = (true == HiveSDKMgr.Instance.IsAble_AutoLogin()) || (true == HiveSDKMgr.Instance.IsOnlyHiveLogin());
                }
                // 2. 로그인 정지
                else if(HiveSDKMgr.Instance.curState == HiveState.AutoLogin_Stop)
                {
                    HiveSDKMgr.Instance.isReinitalizeHive = (true == HiveSDKMgr.Instance.IsAble_AutoLogin()) || (true == HiveSDKMgr.Instance.IsOnlyHiveLogin());
                }
                //초기화 이전이라면 다시 초기화
                else if(HiveSDKMgr.Instance.curState == HiveState.AutoLogin_Try)
                {
                    Debug.LogWarning("초기화 이전에 자동 로그인 진행하다가 실패");
                    HiveSDKMgr.Instance.isReinitalizeHive = (true == HiveSDKMgr.Instance.IsAble_AutoLogin()) || (true == HiveSDKMgr.Instance.IsOnlyHiveLogin());
                }
                // 3. 수동 로그인 체크
                else
                {
                    // 수동 로그인으로 넘어가주세요
                    Debug.LogWarning("초기화 이상하게 됨");
                    HiveSDKMgr.Instance.isReinitalizeHive = (true == HiveSDKMgr.Instance.IsAble_AutoLogin()) || (true == HiveSDKMgr.Instance.IsOnlyHiveLogin());
                }
            }
            else
            {
                // 3. 수동 로그인 체크
            }
            break;
        }
    }

    /// <summary>
    /// Runs only when both useHive and useSeparateNotice are set. If a social show is already
    /// trying or running, it returns at once. Otherwise it waits for Initialize_End, calls
    /// Call_SocialShow and waits for SocialShow_End; neither wait has a timeout, so OnProcess stays
    /// here until those states arrive.
    /// </summary>
    private IEnumerator Init_HiveSocialShow()
    {
        // 작동 중인 경우 다른 기능 작동 불가능
        if (true == HiveSDKMgr.useHive)
        {
            if (true == HiveSDKMgr.useSeparateNotice)
            {
                //이미 진행중이라면 끝날때까지 기다림
                if (HiveSDKMgr.Instance.curState == HiveState.SocialShow_Try || HiveSDKMgr.Instance.curState == HiveState.SocialShow_Ing)
                {
                    yield break;
                }

                while (HiveSDKMgr.Instance.curState != HiveState.Initialize_End)
                {
                    yield return null;
                }

                HiveSDKMgr.Instance.Call_SocialShow();
                while (HiveSDKMgr.Instance.curState != HiveState.SocialShow_End)
                {
                    yield return null;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Makes up to 10 passes: it waits for pending downloads, tears down the manager when an
    /// in-store bundle list exists, then decides by build type whether to stop. Preview builds stop
    /// on the first pass with an initialized manager. Dist CBT builds stop on the production server
    /// or when no download URLs were collected. Other builds stop when no URLs were collected, and
    /// otherwise destroy the manager and go again.
    /// </summary>
    private IEnumerator Init_CheckBundleVersionInStore(float maxProgress)
    {
        int retryCount = 10;
        float delay = 0f;
        string errorStr = string.Empty;
        for (int i = 0; i < retryCount; ++i)
        {
            // 서버와 클라 경로를 체크
            // 각 경로에 대한 이상 여부를 판단
            // 클라만 새로운 경우 클라 되돌림
            yield return StartCoroutine(DownloadBundles());

            SimpleAssetBundleList assets_inStore = AssetBundleManager.GetSimpleAssetBundleInStore();

            if (null != assets_inStore)
            {
                yield return null;
                // The manager is torn down between frames; Create is called only when the in-store
                // list has no _fileinfo_md5.
                AssetBundleManager.Destroy();
                yield return null;

                //Manager 초기화 후 Create 할 경우 메모리가 초기화 되어서
                //HashDictionary 에서 실패할 수 있음으로(일부 메모리 변경된 상태로 인식하는 현상)
                //FileInfoMD5 의 시작 위치에 변명으로 시도 -> [2024/10/01] 로그 상 AssetBundleManager.Create();로 체크하여 아래 조건 진입하지 않았음
                if (assets_inStore._fileinfo_md5 == null)
                {
                    AssetBundleManager.Create();
                }
            }

            // An uninitialized manager gets one more frame and a warning, and the loop goes on to
            // another pass.
            if (false == AssetBundleManager.IsInitialized)
            {
                yield return null;

                if (false == AssetBundleManager.IsInitialized)
                {
                    Debug.LogWarning("AssetBundleManager initialized fail!!");
                }
            }
            else if ("Preview".Equals(EditorMain.BUILD_TYPE))
            {
                break;
            }
            else if ("Dist".Equals(EditorMain.BUILD_TYPE) && "CBT".Equals(EditorMain.BUILD_CBT))
            {
                if (GameServer.IsProductionServer() == true)
                {
                    break;
                }

                if (0 == AssetBundleManager.GetCountOfCollectedDownloadURL())
                {
                    break;
                }
            }
            else
            {
                if (0 == AssetBundleManager.GetCountOfCollectedDownloadURL())
                {
                    break;
                }

                AssetBundleManager.Destroy();

                Util.Log("AssetBundleManager.RetryCount" + AssetBundleManager.RetryCount);
                Util.Log("AssetBundleManager.GetDownloadingCount()" + AssetBundleManager.GetDownloadingCount());
                // delay is 0, so this waits about one frame.
                yield return new WaitForSeconds(delay);
            }

            yield return null;
        }
    }

    /// <summary>
    /// 애저 워커 빌드 서버 자동 체크하지 않은 장치들은 동일 작업 실행함
    /// </summary>
    /// <returns></returns>
    private IEnumerator Init_CheckAbleDevice()
    {
        // Without auto login it only waits a frame. With auto login it reads the last login type,
        // session token, uid and player id, then calls TryIsAble_AutoLoingInAble up to 10 times,
        // waiting out each try and pausing 2 real-time seconds after each failure, until the state
        // is AutoLogin_Success.
        yield return null;

        //애저 체크
        if(!HiveSDKMgr.Instance.IsAble_AutoLogin())
        {
            yield return null;
        }
        else
        {
            string platform = HiveSDKMgr.Instance.LastLoginAuthType;
            string token = HiveSDKMgr.Instance.hive_sessionToken;
            string uid = HiveSDKMgr.Instance.hive_uid;
            string pid = HiveSDKMgr.Instance.hive_playerid;
            yield return null;

            int retryCount = 10;
            for (int i = 0; i < retryCount; ++i)
            {
                HiveSDKMgr.Instance.TryIsAble_AutoLoingInAble(platform, token, uid, pid);
                while(true == HiveSDKMgr.Instance.IsTry_AutoLogin())
                {
                    yield return null;
                }

                if(HiveSDKMgr.Instance.curState == HiveState.AutoLogin_Success)
                {
                    break;
                }
                else
                {
                    // WaitForSecondsRealtime ignores Time.timeScale.
                    yield return new WaitForSecondsRealtime(2f);
                }
                yield return null;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Logs the system and graphics memory sizes in MB and fills deviceName from
    /// Helper_Device.GetIOSModelName; as written it returns false for every device.
    /// </summary>
    private bool IsExcludeDevice(out string deviceName)
    {
        Debug.LogFormat("[System momory] '{0}MB'", SystemInfo.systemMemorySize);
        Debug.LogFormat("[Graphic momory] '{0}'MB", SystemInfo.graphicsMemorySize);

        deviceName = Helper_Device.GetIOSModelName();

        return false;
    }

    /// <summary>
    /// Either answer ends the wait, after which OnProcess quits the game.
    /// </summary>
    private void OnNotify_ExcludeDevice(bool isOK)
    {
        _waitExcludeDeviceCheck = false;
    }

    /// <summary>
    /// A maintenance issue ends the coroutine early; otherwise it falls through to the final log.
    /// If every pass asks for a recache, the loop ends after RetryCount passes.
    /// </summary>
    private IEnumerator Init_Config()
    {
        int retryCount;
        // Bounded by RetryCount; each pass waits for pending downloads, then parses the config.
        for (retryCount = 0; retryCount < AssetBundleManager.RetryCount; ++retryCount)
        {
            // Reset on each pass so that the message box wait below blocks again on a retry.
            _waitRetryConfigParsing = true;

            // bundle 인식 여부에 따라서 서브 폴더 구성이 파라메터로 넘어감..
            // 서브폴더 구성정보는 번들으로부터 '확보'한 게 아님..
            // 그렇다면.. 서브폴더 구성정보가 변경된 시점에서 번들으로부터 roman/resource.data 파일을 넣어줄 수 없음
            AssetBundleManager.TryLoad_Config();

            // 이하 대기는 모든 필수 로드 시점에서 대기한다
            while (true == AssetBundleManager.IsTryRunning)
            {
                yield return null;
            }

            if (0 != AssetBundleManager.GetDownloadingCount())
            {
                yield return new WaitForSeconds(0.01f);
            }

            // 파싱에 실패하면 다시 파일을 받아서 파싱하라는 명령이다.
            TextAsset textAsset = AssetBundleManager.Load(Definition.BUILD_CONFIG, typeof(TextAsset)).asset as TextAsset;
            PatchIssue issue;
            ServiceType svc;
            string title;
            string desc;
            bool reCache;
            string error;
            // A failed parse loops back only when it asks for a recache, once the notice is
            // confirmed: the wait below ends when the notice calls OnNotify_ConfigParsing.
            if (false == ParseConfig(textAsset.text, out issue, out svc, out title, out desc, out reCache, out error) &&
                true == reCache)
            {
                Util.Log("Error_CS434");
                SystemMessageManager.Instance.ShowMessageBox(SystemMessageManager.Instance.GetLocalizeString("99996"), "", OnNotify_ConfigParsing);

                while (_waitRetryConfigParsing)
                {
                    yield return null;
                }
                continue;
            }

            // UpdateRequired passes through like None, so only other issues start maintenance.
            // EndGameSupport.MaintenanceStart receives the issue, service, title, description and
            // error, and then every InLineMenuDlg found is closed, one every couple of frames,
            // until none remain.
            if(issue!=PatchIssue.None && PatchIssue.UpdateRequired!=issue)
            {
                EndGameSupport.MaintenanceStart(issue, svc, title, desc, error);

                InLineMenuDlg dialog = GameObject.FindObjectOfType(typeof(InLineMenuDlg)) as InLineMenuDlg;
                // FindObjectOfType returns only active objects and Close deactivates the dialog,
                // so each pass finds a different one.
                while (null!=dialog)
                {
                    dialog.Close();

                    yield return null;
                    dialog = GameObject.FindObjectOfType(typeof(InLineMenuDlg)) as InLineMenuDlg;

                    yield return null;
                }

                // Skips the final log; OnProcess still goes on with its next steps.
                yield break;
            }
            break;
        }

        Debug.Log("####### 점검사항 발생하지 않았을 경우만 체크하게 되는 구간 작성 완료 #######");
    }

    /// <summary>
    /// Returns true only when the text is valid JSON whose issue field names a defined PatchIssue
    /// equal to None; in that case it clears and refills the game, auth and chat server tables from
    /// the JSON. A defined issue other than None returns false with localized descriptions. Invalid
    /// JSON sets _reDownloadAndParsing, which Init_Config uses to retry. Empty text or an undefined
    /// issue ends as InvaidData.
    /// </summary>
    private bool ParseConfig(string _info, out PatchIssue _issue_type, out ServiceType _service_type,
        out string _error_title, out string _error_desc, out bool _reDownloadAndParsing, out string _error)
    {
        _issue_type = PatchIssue.None;
        _service_type = ServiceType.None;
        // Outputs start at None and false so every return path has them set; the string outputs
        // get their values on each path before it returns.
        _reDownloadAndParsing = false;

        if (false == string.IsNullOrEmpty(_info))
        {
            SimpleJSON.JSONNode node = null;
            try
            {
                node = SimpleJSON.JSON.Parse(_info);
            }
            catch (Exception ex)
            {
                _reDownloadAndParsing = true;
                _error = ex.ToString();
            }

            if (null != node)
            {
                const string str_issue = "issue";
                const string str_service = "service";

                string issueType = node[str_issue];
                if (ExtendUtility.IsDefinedEnum<PatchIssue>(issueType))
                {
                    _issue_type = ExtendUtility.ParseEnum<PatchIssue>(issueType, PatchIssue.InvaidData);
                    if (PatchIssue.None != _issue_type)
                    {
                        GetError_Description(_issue_type, out _error_title, out _error_desc, out _error);
                        return false;
                    }

                    // 주소 리셋
                    GameServer.ClearGameServer();
                    // The clears come before any adds, so a reparse does not keep servers from an
                    // earlier config.
                    GameServer.ClearAuthServerNames();

                    ChatNetworkMgr.ClearChatServer();

                    SimpleJSON.JSONArray arr = node["server_list"].AsArray;
                    // The loop runs over server_list_count rather than the array's own length; for
                    // example, a count of 2 reads server_list[0] and server_list[1].
                    int arrLength = node["server_list_count"].AsInt;
                    // write SERVER_NAME to auth_server_names
                    for (int i = 0; i < arrLength; ++i)
                    {
                        string auth_svr_name = arr[i].Value;
                        GameServer.SetAuthServerNames(auth_svr_name);
                    }

                    // AUTH_SERVER 쓰기
                    string[] auth_server_names = GameServer.GetAuthServerNameList();
                    int auth_server_names_length = auth_server_names.Length;
                    for (int i = 0; i < auth_server_names_length; ++i)
                    {
                        string auth_server_name = auth_server_names[i];
                        // A name with no auth_server entry is skipped entirely, and a chat server
                        // is added only for names that got a game server. Example: with names A
                        // and B, where only A has an auth_server address, B gets neither entry.
                        string auth_server_address = GetAuthServerAddress(node, auth_server_name);
                        if (false == string.IsNullOrEmpty(auth_server_address))
                        {
                            GameServer.AddGameServer(auth_server_name, auth_server_address);

                            string chat_server_address = GetChatServerAddress(node, auth_server_name);
                            if (false == string.IsNullOrEmpty(chat_server_address))
                            {
                                ChatNetworkMgr.AddChatServer(auth_server_name, chat_server_address);
                            }
                        }
                    }

                    // FIXED_AUTH_SERVER 쓰기
                    string fixed_auth_server_name = node["fixed_auth_server"];
                    if (false == string.IsNullOrEmpty(fixed_auth_server_name))
                    {
                        // The fixed server is set only when its name also has an auth_server
                        // address.
                        string fixed_auth_server_address = GetAuthServerAddress(node, fixed_auth_server_name);
                        if (false == string.IsNullOrEmpty(fixed_auth_server_address))
                        {
                            GameServer.SetFixedGameServer(fixed_auth_server_name);
                        }
                    }

                    // LOG_SERVER 쓰기
                    string log_server_address = node["log_server"];
                    if (false == string.IsNullOrEmpty(log_server_address))
                    {
                        ExceptionHandler.logServerAddress = log_server_address;
                    }

                    // SERVICE_TYPE 쓰기
                    string targetService = node[str_service];
                    if (false == string.IsNullOrEmpty(targetService))
                    {
                        // Unknown service strings fall back to ServiceType.None.
                        _service_type = ExtendUtility.ParseEnum<ServiceType>(targetService, ServiceType.None);
                    }

                    _error_title = string.Empty;
                    _error_desc = string.Empty;
                    _error = string.Empty;
                    return true;
                }

                // An issue value that is not a defined PatchIssue is logged in debug builds, then
                // handled like empty text below.
                _error = "invalid issueType = " + issueType;
                if (Debug.isDebugBuild)
                {
                    Debug.LogError(_error);
                }
            }
        }

        // Empty text, invalid JSON and undefined issues all end here as InvaidData with its
        // localized description.
        _issue_type = PatchIssue.InvaidData;
        GetError_Description(_issue_type, out _error_title, out _error_desc, out _error);
        return false;
    }

    /// <summary>
    /// Both answers end the wait, so Init_Config retries the config load.
    /// </summary>
    private void OnNotify_ConfigParsing(bool isOK)
    {
        _waitRetryConfigParsing = false;
    }

    /// <summary>
    /// Reads auth_server[name] from the config JSON; returns null for a null node or an empty name.
    /// </summary>
    private static string GetAuthServerAddress(SimpleJSON.JSONNode _node, string _auth_server_name)
    {
        if (null != _node && !string.IsNullOrEmpty(_auth_server_name))
        {
            string authAddressString = "auth_server";
            return _node[authAddressString][_auth_server_name];
        }

        return null;
    }

    /// <summary>
    /// Reads chat_server[name] from the config JSON, with the same null rules as
    /// GetAuthServerAddress.
    /// </summary>
    private static string GetChatServerAddress(SimpleJSON.JSONNode _node, string _chat_server_name)
    {
        if (null != _node && !string.IsNullOrEmpty(_chat_server_name))
        {
            string chatServerAddress = "chat_server";
            return _node[chatServerAddress][_chat_server_name];
        }

        return null;
    }

    #region (file) LoadTask_GameInitialize.AuthServer

    /// <summary>
    /// Does nothing on the simulator; otherwise it starts AuthServer.TryLoad and waits while it
    /// runs. Every path leaves the loop on its first pass, so RetryCount only sets an upper bound.
    /// </summary>
    private IEnumerator Init_CheckGameserverURL()
    {
        int retryCount;
        for (retryCount = 0; retryCount < AssetBundleManager.RetryCount; ++retryCount)
        {
            // 시뮬레이터는 패치 불가
            if (true == NGUITools.IsSimulator())
            {
                break;
            }

            // 모든 다운로드 리스트가 없는 경우 각 프로세스 영역별로 저장소 변경 처리 수행
            AuthServer.TryLoad();

            // 통신 체크
            while (AuthServer.IsTryRunning)
            {
                yield return null;
            }

            break;
        }

        yield return null;
    }

    private void MsgBoxEvent_Off_ChatServer(bool _is_ok)
    {
        notifyUnableChattingPopup = false;
    }

    /// <summary>
    /// Same shape as Init_CheckGameserverURL, using ChatServer.Load.
    /// </summary>
    private IEnumerator Init_CheckChatServerURL()
    {
        int retryCount;
        for (retryCount = 0; retryCount < AssetBundleManager.RetryCount; ++retryCount)
        {
            // 시뮬레이터는 패치 불가
            if (true == NGUITools.IsSimulator())
            {
                break;
            }

            // 채팅 서버 정보를 받아 (ip, randomPort) 설정
            ChatServer.Load();

            // 통신 체크
            while (ChatServer.IsTryRunning)
            {
                yield return null;
            }
            break;
        }
        yield return null;
    }
    #endregion

    #region (file) LoadTask_GameInitialize.2
    /// <summary>
    /// Keys for _IsTaskRunning; AUTH_SERVER is the only one.
    /// </summary>
    private enum TASK_TYPE
    {
        AUTH_SERVER,
    }

    /// <summary>
    /// LoadTask is not a MonoBehaviour, so its coroutines run on the pool.
    /// </summary>
    private Coroutine StartCoroutine(IEnumerator _routine)
    {
        // Every nested step in this class starts here, with this task passed to
        // CoroutinePool.Start as the owner.
        return CoroutinePool.Start(this, _routine);
    }

    /// <summary>
    /// Types without a case report false.
    /// </summary>
    private bool _IsTaskRunning(TASK_TYPE _type)
    {
        switch (_type)
        {
            case TASK_TYPE.AUTH_SERVER: return AuthServer.IsTryRunning;
        }
        return false;
    }

    // 필수 번들 받기
    private IEnumerator Init_LoadIndispensableBundle()
    {
        // A single try with no retry, unlike Init_IndispensableManager.
        AssetBundleManager.TryLoadIndispensable();
        while (true == AssetBundleManager.IsTryRunning)
        {
            yield return null;
        }
    }

    // 서버의 빌드 / 게임DB / 스크립트 버전 확인
    private IEnumerator Init_CheckScriptVersion()
    {
        // Waits with no timeout for the reply from GameServer.curScriptVersionCheckAddress.
        WWW www = new WWW(GameServer.curScriptVersionCheckAddress);
        while (false == www.isDone)
        {
            yield return null;
        }

        string build_info, gamedb_hash, platform, bundle_version, release_name;
        if (string.IsNullOrEmpty(www.error) &&
            ParseGameDBScriptVersion(www.text, out build_info, out gamedb_hash) &&
            ParseBuildInfo(build_info, out platform, out bundle_version, out release_name))
        {
            Util.Log(string.Format("[ScriptVersion] platform='{0}' version='{1}' release='{2}' gamedb='{3}'", platform, bundle_version, release_name, gamedb_hash));
        }
        else
        {
            Debug.LogWarning("[ScriptVersion] check failed " + www.error);
        }
        // Disposed on both paths once the text has been read.
        www.Dispose();
    }

    // 모은 다운로드 URL 의 번들 받기
    private IEnumerator DownloadBundles()
    {
        // Returns as soon as GetDownloadingCount reaches zero; it starts no downloads itself.
        while (0 < AssetBundleManager.GetDownloadingCount())
        {
            yield return null;
        }
    }

    /// <summary>
    /// The description key is built from the enum name, so PatchIssue.InvaidData looks up
    /// patch_issue_InvaidData.
    /// </summary>
    private void GetError_Description(PatchIssue _issue_type, out string _error_title, out string _error_desc, out string _error)
    {
        _error_title = SystemMessageManager.Instance.GetLocalizeString("patch_issue_title");
        _error_desc = SystemMessageManager.Instance.GetLocalizeString("patch_issue_" + _issue_type);
        _error = "issue = " + _issue_type;
    }

    // 조각 다운로드 (이어받기 정보를 남기지 않는다)
    private static class SimpleFrag
    {
        /// <summary>
        /// Always reports no interrupted download, so the resume prompt in OnProcess does not
        /// appear.
        /// </summary>
        public static bool IsDownloading() { return false; }
    }

    // 번들 버전 / 패치 목록 / 백그라운드 데이터: CDN 주소가 없어 로컬 번들을 그대로 쓴다
    private static class EBundleVersion
    {
        /// <summary>
        /// Set by TryDownload; HasErrorString then reports true, which ends the
        /// CheckStreamingAssets loop.
        /// </summary>
        static string _error = null;
        public static bool IsTryRunning { get { return false; } }
        public static void TryDownload(string _country_code) { _error = "no bundle version url, country=" + _country_code; }
        public static bool HasErrorString() { return null != _error; }
        /// <summary>
        /// No URL is ever reported, so the error check is what ends each retry loop.
        /// </summary>
        public static bool HasURL() { return false; }
        public static void TryLoad_FromLocal() { }
    }

    private static class PatchList
    {
        /// <summary>
        /// Set by TryLoad, so Init_PatchList stops after its first try.
        /// </summary>
        static string _error = null;
        public static bool IsTryRunning { get { return false; } }
        public static void TryLoad(bool _force) { _error = "no patch list url"; }
        public static bool HasErrorString() { return null != _error; }
        public static bool HasURL() { return false; }
        public static void TryLoad_FromLocal() { }
    }

    private static class EBackgroundData
    {
        public static bool IsDownloading { get { return false; } }
        public static bool HasURL() { return false; }
        /// <summary>
        /// Calls back with true at once, before TryLoad_FromLocal returns.
        /// </summary>
        public static void TryLoad_FromLocal(Action<bool> _result) { _result(true); }
    }

    // 인증 서버 / 채팅 서버 주소는 config.json 에서 온다
    private static class AuthServer
    {
        /// <summary>
        /// Never running, so the waits on AuthServer end immediately.
        /// </summary>
        public static bool IsTryRunning { get { return false; } }
        public static void TryLoad() { }
    }

    private static class ChatServer
    {
        public static bool IsTryRunning { get { return false; } }
        public static void Load() { }
    }

    /// <summary>
    /// Looked up on the LoadTask object in OnProcess; level_file is passed to the PATH checks.
    /// </summary>
    private class WorldLoadTask : MonoBehaviour
    {
        public string level_file;
    }

    private static class PATH
    {
        /// <summary>
        /// Both checks return false, so the chat server check always starts when a WorldLoadTask is
        /// found.
        /// </summary>
        public static bool IsCurrentStoryPath(string _level_file) { return false; }
        public static bool IsTutorialStory(string _level_file) { return false; }
    }

    private class GameAR
    {
        /// <summary>
        /// Single shared instance, used for the auth server setup at the end of OnProcess.
        /// </summary>
        public static readonly GameAR Ref = new GameAR();
        public void SetEnv_OnceAuthServer_AtAppInit() { }
    }

    private static class EditorMain
    {
        /// <summary>
        /// Preview makes Init_CheckBundleVersionInStore stop on its first pass with an initialized
        /// manager.
        /// </summary>
        public const string BUILD_TYPE = "Preview";
        public const string BUILD_CBT = "";
    }

    private class InLineMenuDlg : MonoBehaviour
    {
        /// <summary>
        /// Deactivating the dialog lets the FindObjectOfType loop in Init_Config move on to the
        /// next one.
        /// </summary>
        public void Close() { gameObject.SetActive(false); }
    }
    #endregion
}
