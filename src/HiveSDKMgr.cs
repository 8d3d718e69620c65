/*
 * Drives one SDK (C2SModule) through a single state machine that covers initialization, the
 * notice, sign-in, user info, the coupon and full-banner steps, in-app purchases, local push,
 * promotion views, social pages and tracker events. The sign-in, purchase and logout calls check
 * curState, move it to a *_Try state, make the SDK call and move to *_Ing once the SDK accepts it.
 * Answers come back in one of two ways: through ResultDelegate, which dispatches by Api to the
 * Back_* handlers, or through per-call callbacks. The handlers check the state again before moving
 * on to *_End. Every ChangeState appends to statelog, which is attached to error reports, and each
 * real change of curState raises eventChangedHiveState. Sign-in runs Start, initialize, notice,
 * login, user info, coupon and full banner; purchase, restore, finish and logout expect the idle
 * GameServerLogin_End state.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public partial class HiveSDKMgr
{
	/// <summary>
	/// Runs once, from the static _instance initializer. Fields are filled before InitInstance,
	/// which clears the account fields, records the first state and registers the SDK result
	/// delegate.
	/// </summary>
	private HiveSDKMgr()
	{
		hive_nickname = string.Empty;
		// Starting deactivated means the ClearHiveInfo assignment in InitInstance finds no change
		// and raises no eventChangedOfferwallState.
		_offerwallState = OFFERWALL_STATE_DEACTIVATION;
		_requestProductIDs = new List<string>();
		_inappDescDic = new Dictionary<string, InappDescriptionData>();

		showLog = true;
		statelog = string.Empty;
		pushOption = new PushOption();

		InitInstance();
	}

	/// <summary>
	/// When the object is finalized, this clears the static listeners and detaches ResultDelegate
	/// from the SDK.
	/// </summary>
	~HiveSDKMgr()
	{
		ReleaseInstance();
	}

	/// <summary>
	/// Read by nearly every Call_*, Back_* and Show_* method; while it is false they return without
	/// touching the SDK. Call_InitializeSDK also returns at once while it is false, so it has to be
	/// true before that call.
	/// </summary>
	public static bool useHive = false;
	/// <summary>
	/// When true, purchase, restore and finish calls and their answers are skipped, and
	/// HasProductItemInHiveOne reports every product as present. InitInstance can also switch it on
	/// from the bundle identifier.
	/// </summary>
	public static bool noUseStore = false;
	/// <summary>
	/// Chooses how the notice is shown. True makes initialize stop at Initialize_End so that
	/// Call_SocialShow shows the notice. False passes showNotice to initialize and lets
	/// Back_InitializeSDK jump straight to SocialShow_End.
	/// </summary>
	public static bool useSeparateNotice = true;
	/// <summary>
	/// Sent in the initialize arguments and in each sub-module parameter block built below.
	/// </summary>
	public const bool useStaging = true;
	/// <summary>
	/// Gates Log, LogWarning, LogError and LogParameter, and is passed to the SDK. Direct Debug
	/// calls elsewhere in this class still print when it is false.
	/// </summary>
	public bool showLog = true;

	/// <summary>
	/// Compared with offerwallState; Show_Offerwall opens the offerwall only when the state equals
	/// the activation value.
	/// </summary>
	public const long OFFERWALL_STATE_ACTIVATION = -14L;
	public const long OFFERWALL_STATE_DEACTIVATION = -15L;

    #region state
    /// <summary>
    /// Raised by the curState setter after the new value is stored, so a listener that reads
    /// curState sees the new state. ReleaseInstance drops all listeners.
    /// </summary>
    public static System.Action eventChangedHiveState;

    /// <summary>
    /// Built by the static initializer after useHive, noUseStore and useSeparateNotice have their
    /// declared values, so InitInstance reads those values.
    /// </summary>
    private static readonly HiveSDKMgr _instance = new HiveSDKMgr();

	/// <summary>
	/// A trail of every state passed to ChangeState, each name followed by a comma, for example
	/// "Start,Initialize_Try,Initialize_Ing,". It is appended to initialize and notice error
	/// reports and grows until ClearStateLog or ReleaseInstance empties it.
	/// </summary>
	private string statelog;

	private HiveState _curState;

	/// <summary>
	/// Back_Logout sets it just before ClearHiveInfo so the device and player fields survive that
	/// clear. Call_InitializeSDK and ReleaseInstance reset it to false.
	/// </summary>
	private bool restartForLogout;
	public bool isReinitalizeHive;
	/// <summary>
	/// Counts Call_InitializeSDK attempts that reached the SDK call, including refused ones.
	/// Back_InappDescription sends its catalog error reports only while the count equals 1.
	/// </summary>
	private int initializeCallCount;
	private int login_func_call_count;

	public string StateLog { get { return statelog; } }

	/// <summary>
	/// Assigning the current value does nothing; only a real change logs and raises
	/// eventChangedHiveState. Unlike ChangeState, a direct assignment adds nothing to statelog.
	/// </summary>
	public HiveState curState
	{
		get { return _curState; }

		set
		{
			if (_curState != value)
			{
				Debug.LogFormat("[ChangedHiveState] {0} => {1}", _curState, value);
				_curState = value;

                if(eventChangedHiveState != null)
                    eventChangedHiveState();
			}
		}
	}

	public static HiveSDKMgr Instance
	{
		get { return _instance; }
	}

	/// <summary>
	/// ClearHiveInfo sets curState to Start directly. The ChangeState call after it changes
	/// nothing, but it records "Start," as the first statelog entry.
	/// </summary>
	protected void InitInstance()
	{
		ClearHiveInfo();

		Log("InitInstance useHive: ='{0}'", useHive);

		ChangeState(HiveState.Start);

		// Once noUseStore is true it stays true. Otherwise it becomes true only when the bundle
		// identifier equals the fixed value.
		noUseStore = noUseStore ? noUseStore : Application.bundleIdentifier.Equals("com.galrarex.ENT.thelastodyssey");
		Log("InitInstance noUseStore: ='{0}'", noUseStore);

		// From here on, the SDK's common answers (initialize, promotion, logout, in-app and social
		// results) arrive at ResultDelegate.
		C2SModule.Social.SetCommonResultDelegate(ResultDelegate);
	}

	/// <summary>
	/// Detaching ResultDelegate here means SDK answers stop reaching the Back_* handlers. The
	/// static event listeners are dropped as well.
	/// </summary>
	protected void ReleaseInstance()
	{
		Log("ReleaseInstance");

		restartForLogout = false;

		eventChangedHiveState = null;
        eventChangedGooglePlusLogin = null;
        eventChangedFacebookLogin = null;
        eventChangedPushOption = null;
		eventRecvInappPurchase = null;

		statelog = string.Empty;
		C2SModule.Social.SetCommonResultDelegate(null);
	}

	/// <summary>
	/// Always appends to statelog, even when newState equals curState, while the setter raises the
	/// event only on a real change. Example: two ChangeState(GameServerLogin_End) calls in a row
	/// add the name twice but fire the event once.
	/// </summary>
	public void ChangeState(HiveState newState)
	{
		Debug.LogFormat("[ChangeHiveState] {0} => {1}", curState, newState);
		curState = newState;
		statelog += string.Format("{0},", newState);
	}

	public void ClearStateLog()
	{
		statelog = string.Empty;
	}

	public bool ToggleUseStore()
	{
		return false;
	}

	public bool IsAbleHiveLogout()
	{
		// Parsed as (useHive && guest) ? false : true. It is false only for a guest session with
		// the SDK enabled, so Call_Logout leaves guests signed in; with useHive off it is always
		// true.
		return useHive && hive_loginType == ProtoDefine.GameProtocol.LoginType.LoginType_Guest ? false : true;
	}

	public bool IsSwitchLoginAuthType()
	{
		// LastLoginAuthType is empty after ClearHiveInfo until UpdateLastLoginType stores a value,
		// so this is true during that gap.
		string auth = LastLoginAuthType;
		if (string.IsNullOrEmpty(auth))
		{
			return true;
		}

		return false;
	}

	public bool IsOnlyHiveLogin()
	{
		string auth = LastLoginAuthType;
		if (string.IsNullOrEmpty(auth))
		{
			return false;
		}

		// The match is case-sensitive: "Authorized" would not count.
		return auth.Equals("authorized");
	}

	public bool IsAble_AutoLogin()
	{
		string auth = LastLoginAuthType;
		if (!string.IsNullOrEmpty(auth))
		{
			// Only these two types allow automatic sign-in; "authorized", or any other value,
			// returns false.
			if (auth.Equals("platform") || auth.Equals("guest"))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True while an auto login waits for the SDK's answer. A call the SDK refused stays at
	/// AutoLogin_Try, which ends the wait as well.
	/// </summary>
	public bool IsTry_AutoLogin()
	{
		// AutoLogin_Try, AutoLogin_Success and AutoLogin_Fail all count as finished waits.
		return curState == HiveState.AutoLogin_TryForce || curState == HiveState.AutoLogin_Ing;
	}
	#endregion

	#region Call Result & Error Dispatcher

	/// <summary>
	/// Entry point for SDK answers that come without a per-call callback. Answers are dropped
	/// entirely while useHive is false. An error is logged here and still passed on, so each
	/// handler decides what it means; Api values without a case are ignored.
	/// </summary>
	private void ResultDelegate(C2SModule.Api api, C2SModule.Parameter arg, C2SModule.Error error)
	{
		if (!useHive)
		{
			return;
		}

		if (error != null)
		{
			string msg = GetErrorMsg(api.ToString(), error);
			LogError("ResultDelegate", msg);
		}

		switch (api)
		{
			case C2SModule.Api.INITIALIZE:
				{
					Back_InitializeSDK(arg, error);
				}
				break;

			case C2SModule.Api.PROMOTION_SHOW:
				{
					Back_PromotionShow(arg, error);
				}
				break;

			case C2SModule.Api.PROMOTION_INFO:
				{
					Back_PromotionInfo(arg, error);
				}
				break;

			case C2SModule.Api.LOGOUT:
				{
					Back_Logout(arg, error);
				}
				break;

			case C2SModule.Api.INAPP_DESC:
				{
					Back_InappDescription(arg, error);
				}
				break;

			case C2SModule.Api.INAPP_DESC_RESTORE:
				{
					Back_InappRestore(arg, error);
				}
				break;

			case C2SModule.Api.INAPP_PURCHASE:
				{
					Back_InappPurchase(arg, error);
				}
				break;

			case C2SModule.Api.INAPP_FINISH:
				{
					Back_InappFinish(arg, error);
				}
				break;

			case C2SModule.Api.SOCIAL_SHOW:
				{
					Back_SenShow(arg, error);
				}
				break;

			case C2SModule.Api.SNS_SESSION:
				{
					Back_SnsSession(arg, error);
				}
				break;
		}
	}

	/// <summary>
	/// Builds the JSON string attached to each promotion view. GetServerID_string returns an empty
	/// string, so the result is {"server":"","character":"0"}.
	/// </summary>
	private string GetAdditianalInfo()
	{
		string serverid = GetServerID_string();

		Dictionary<string, string> additionalInfo = new Dictionary<string, string>();
		additionalInfo.Add("server", serverid);
		additionalInfo.Add("character", "0");

		string msg = MiniJSON.Json.Serialize(additionalInfo);
		return msg;
	}
	#endregion

	#region Utilitys
	/// <summary>
	/// Dumps an SDK parameter tree to the console, one line per leaf, only while showLog is on.
	/// C2SModule.Parameter enumerates as a Dictionary&lt;string, object&gt;, which the second
	/// overload walks.
	/// </summary>
	private void LogParameter(string parentParamKey, C2SModule.Parameter arg)
	{
		if (!showLog)
		{
			return;
		}
		if (arg == null)
		{
			return;
		}

		var iter = arg.GetEnumerator();
		LogParameter(parentParamKey, iter);
	}

	/// <summary>
	/// Keys build a bracketed path: parent "a" with key "b" gives "[a]b", and a key "c" below that
	/// gives "[[a]b]c". Nested parameters recurse through the first overload. List elements are
	/// walked as dictionaries; a list element of any other type throws InvalidCastException in the
	/// foreach.
	/// </summary>
	private void LogParameter(string parentParamKey, Dictionary<string, object>.Enumerator iter)
	{
		while (iter.MoveNext())
		{
			string key = iter.Current.Key;

			// An entry with an empty key is skipped, together with everything below it.
			if (!string.IsNullOrEmpty(key))
			{
				// recursive call when nested parameter.
				string finalKey = string.IsNullOrEmpty(parentParamKey) ? key : "[" + parentParamKey + "]" + key;

				object objValue = iter.Current.Value;
				if (objValue == null)
				{
					Debug.LogFormat("key='{0}', value='{1}'", finalKey, "null");
					continue;
				}

				C2SModule.Parameter childParam = objValue as C2SModule.Parameter;
				if (childParam != null)
				{
					LogParameter(finalKey, childParam);
					continue;
				}

				List<object> list = objValue as List<object>;
				if (list == null)
				{
					Debug.LogFormat("key='{0}', value='{1}'", finalKey, objValue);
					continue;
				}

				foreach (Dictionary<string, object> dic in list)
				{
					var childIter = dic.GetEnumerator();
					LogParameter(finalKey, childIter);
				}
			}
		}
	}

	/// <summary>
	/// Passes through Debug.LogFormat, so format must follow string.Format rules.
	/// </summary>
	public void Log(string format, params object[] args)
	{
		if (showLog)
		{
			Debug.LogFormat(format, args);
		}
	}

	public void LogWarning(string format, params object[] args)
	{
		if (showLog)
		{
			Debug.LogWarningFormat(format, args);
		}
	}

	public void LogError(string format, params object[] args)
	{
		if (showLog)
		{
			Debug.LogErrorFormat(format, args);
		}
	}

	/// <summary>
	/// With an error this builds "[defaultMsg] message(code)", for example "[X] msg(7)"; without
	/// one it returns defaultMsg unchanged. Either way the text is also logged as an error, so
	/// answers already logged by ResultDelegate appear twice.
	/// </summary>
	public string GetErrorMsg(string defaultMsg, C2SModule.Error error)
	{
		string msg = defaultMsg;
		if (error != null)
		{
			msg = string.Format("[{0}] {1}({2})", defaultMsg, error.message, error.code);
		}
		LogError(msg);
		return msg;
	}

	/// <summary>
	/// Describes a call made from the wrong state: the action, the current state and the state that
	/// was about to be entered. Callers pass the text on as the debug line of a message box or
	/// report.
	/// </summary>
	private string GetStateErrorMsg(string doAction, HiveState _try_state)
	{
		string msg = string.Format("error hive state. action='{0}', curState='{1}', tryState='{2}'", doAction, curState, _try_state);
		LogError(msg);
		return msg;
	}

	/// <summary>
	/// Takes text that is already localized. Any debug detail goes on its own line after
	/// "(debug:)", and the game is then restarted through GameMgr.RestartGameForce.
	/// </summary>
	private void Msgbox_Restart_LocaleMsg(string title, string msg, string addMsg = "")
	{
		string final_msg = string.IsNullOrEmpty(addMsg) ? msg : msg + "\n(debug:)" + addMsg;

		GameMgr.RestartGameForce(title, final_msg);
	}

	/// <summary>
	/// Localizes the title and msg keys first, so callers pass message keys rather than text.
	/// </summary>
	private void Msgbox_Restart(string title, string msg, string addMsg = "")
	{
		SystemMessageManager sm = SystemMessageManager.Instance;
		Msgbox_Restart_LocaleMsg(sm.GetLocalizeString(title), sm.GetLocalizeString(msg), addMsg);
	}

	/// <summary>
	/// A notice only: the flow goes on whatever the answer.
	/// </summary>
	private void Msgbox_Notify(string title, string msg, string addMsg = "")
	{
		SystemMessageManager sm = SystemMessageManager.Instance;
		// The debug detail is appended without localizing, after a line break.
		string final_msg = string.IsNullOrEmpty(addMsg) ? sm.GetLocalizeString(msg) : sm.GetLocalizeString(msg) + "\n(debug:)" + addMsg;

		sm.ShowMessageBox(final_msg, sm.GetLocalizeString(title));
	}

	/// <summary>
	/// Null becomes an empty string, so the GetParamString overloads never return null.
	/// </summary>
	private string GetParamString(object value)
	{
		if (value != null)
		{
			return value.ToString();
		}

		return string.Empty;
	}

	/// <summary>
	/// Returns an empty string for a null parameter, an empty key or a missing key, so callers
	/// cannot tell a missing value from an empty one.
	/// </summary>
	public string GetParamString(C2SModule.Parameter arg, string key)
	{
		if (arg != null)
		{
			if (!string.IsNullOrEmpty(key))
			{
				if (arg.ContainsKey(key))
				{
					return GetParamString(arg[key]);
				}
			}
		}

		return string.Empty;
	}

	public string GetParamString(Dictionary<string, object> arg, string key)
	{
		if (arg != null)
		{
			if (!string.IsNullOrEmpty(key))
			{
				if (arg.ContainsKey(key))
				{
					return GetParamString(arg[key]);
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Reads the value as text and compares it, lower-cased, with "true": "True" gives true, while
	/// "1" or "yes" give false. The default is returned only when arg or key is empty, the key is
	/// missing, or the value is null or empty.
	/// </summary>
	private bool GetParamBool(Dictionary<string, object> arg, string key, bool defaultReturlValue)
	{
		if (arg != null && !string.IsNullOrEmpty(key))
		{
			if (arg.ContainsKey(key))
			{
				string res = GetParamString(arg[key]);
				if (!string.IsNullOrEmpty(res))
				{
					string lower = res.ToLower();
					return lower.Equals("true") ? true : false;
				}
			}
			else
			{
				Log("[Error] Not Found Key:", arg, key);
			}
		}

		return defaultReturlValue;
	}

	/// <summary>
	/// A missing key or a null arg gives defaultValue. A present key hands its text and
	/// defaultValue to ExtendUtility.ParseInt.
	/// </summary>
	private int GetParamInt(Dictionary<string, object> arg, string key, int defaultValue)
	{
		if (arg != null && !string.IsNullOrEmpty(key))
		{
			if (arg.ContainsKey(key))
			{
				string s = GetParamString(arg[key]);
				return ExtendUtility.ParseInt(s, defaultValue);
			}
		}

		return defaultValue;
	}

	/// <summary>
	/// Returns null when the key is missing or its value is not a Dictionary&lt;string, object&gt;;
	/// GetPurchaseInfo treats null as a bad receipt.
	/// </summary>
	private Dictionary<string, object> GetParamDictionary(Dictionary<string, object> arg, string key)
	{
		if (arg != null && !string.IsNullOrEmpty(key))
		{
			if (arg.ContainsKey(key))
			{
				Dictionary<string, object> dic = arg[key] as Dictionary<string, object>;

				return dic;
			}
		}

		return null;
	}
	#endregion

	#region Hive Infomation

	/// <summary>
	/// Filled only by UpdateLastLoginType from the SDK and emptied by ClearHiveInfo; the Is* checks
	/// above read it.
	/// </summary>
	public string LastLoginAuthType { get; private set; }

	/// <summary>
	/// Set by the two login entry points: false for Call_NormalLogin, true for
	/// Call_EmptyAuthType_HiveLogin.
	/// </summary>
	public bool isSwitchLoginThenHiveLogin { get; private set; }

	/// <summary>
	/// Guest or LOGIN_HIVE10 after a sign-in (see ToLoginType), and LoginType_None after
	/// ClearHiveInfo.
	/// </summary>
	public ProtoDefine.GameProtocol.LoginType hive_loginType { get; private set; }

	public string hive_vid { get; private set; }

	public string hive_uid { get; private set; }

	public string hive_did { get; private set; }

	public string hive_sessionToken { get; private set; }

	public string hive_isPGSLogin { get; private set; }

	public string hive_playerName { get; private set; }

	public string hive_playerid { get; private set; }

	private bool _isGooglePlusLogin;
	/// <summary>
	/// The event fires only on a real change. ClearHiveInfo resets the backing field directly, so
	/// clearing raises no event.
	/// </summary>
	public bool isGooglePlusLogin
	{
		get { return _isGooglePlusLogin; }
		private set
		{
			if (_isGooglePlusLogin != value)
			{
				_isGooglePlusLogin = value;

                if(eventChangedGooglePlusLogin != null)
				    eventChangedGooglePlusLogin(value);
			}
		}
	}

    public static System.Action<bool> eventChangedGooglePlusLogin;
	public static System.Action<bool> eventChangedFacebookLogin;
	private bool _isFacebookLogin;
	/// <summary>
	/// Same rule as isGooglePlusLogin: listeners hear only real changes, and ClearHiveInfo bypasses
	/// this setter.
	/// </summary>
	public bool isFacebookLogin
	{
		get { return _isFacebookLogin; }
		private set
		{
			if(_isFacebookLogin != value)
			{
				_isFacebookLogin = value;
				if(eventChangedFacebookLogin != null)
					eventChangedFacebookLogin(_isFacebookLogin);
			}
		}
	}

	/// <summary>
	/// Writing this public field directly skips the setter below and its
	/// eventChangedOfferwallState.
	/// </summary>
	public long _offerwallState;
	public System.Action<long> eventChangedOfferwallState;
	public long offerwallState
	{
		get { return _offerwallState; }
		private set
		{
			if (_offerwallState != value)
			{
				_offerwallState = value;

                if(eventChangedOfferwallState != null)
				    eventChangedOfferwallState(_offerwallState);
			}
		}
	}

	/// <summary>
	/// The full product ids requested at initialize, rebuilt by MakeParam_InApp. CheckInappIDs
	/// compares them with the catalog.
	/// </summary>
	private List<string> _requestProductIDs;
	/// <summary>
	/// Catalog of store products keyed by full product id, filled by Back_InappDescription. When a
	/// pid arrives twice, the first entry is kept.
	/// </summary>
	private Dictionary<string, InappDescriptionData> _inappDescDic;
	/// <summary>
	/// True once at least one catalog entry has arrived. Nothing here removes entries, so once true
	/// it stays true, including across logout.
	/// </summary>
	public bool isValidProductState
	{
		get
		{
			return (_inappDescDic != null && _inappDescDic.Count > 0);
		}
	}

	/// <summary>
	/// Holds the current push settings. Back_PushDescription uses these values as fallbacks for
	/// keys missing from the SDK answer.
	/// </summary>
	public PushOption pushOption;
    public static System.Action eventChangedPushOption;

	/// <summary>
	/// A paid purchase, checked against the catalog and its receipt. The listener has the game
	/// server verify it, then calls Call_InappFinish.
	/// </summary>
	public static System.Action<PurchaseInfo> eventRecvInappPurchase;

	/// <summary>
	/// Set from the user info answer and cleared along with the other account fields.
	/// </summary>
	public string hive_nickname;

	public string select_vid { get; private set; }

	public string select_name { get; private set; }

	public string select_level { get; private set; }

	public string select_gold { get; private set; }

	public string select_cash { get; private set; }
	#endregion

    #region hive step imply
    /// <summary>
    /// Resets the account to Start without going through ChangeState, so statelog gets no entry
    /// while state listeners still hear the change. The catalog, the requested ids, pushOption and
    /// initializeCallCount are kept.
    /// </summary>
    public void ClearHiveInfo()
	{
		Log("HiveSDKMgr::ClearAccountInfo");
		curState = HiveState.Start;

		LastLoginAuthType = string.Empty;
		isSwitchLoginThenHiveLogin = false;
		hive_loginType = ProtoDefine.GameProtocol.LoginType.LoginType_None;

		// SetLoginInfo()에서 구글로그인 처리가 되므로 삭제하지 말아야 한다.
		if (!restartForLogout)
		{
			hive_did = string.Empty;
			hive_isPGSLogin = string.Empty;
			hive_playerName = string.Empty;
			hive_playerid = string.Empty;
		}

		hive_vid = string.Empty;
		hive_uid = string.Empty;
		hive_nickname = string.Empty;
		hive_sessionToken = string.Empty;

		select_vid = string.Empty;
		select_name = string.Empty;
		select_level = string.Empty;
		select_gold = string.Empty;
		select_cash = string.Empty;

		// Goes through the setter, so offerwall listeners hear of a switch back to deactivated.
		offerwallState = OFFERWALL_STATE_DEACTIVATION;

		// The backing fields are reset directly, so the two login listeners are not told.
		_isGooglePlusLogin = false;
		_isFacebookLogin = false;
	}

	/// <summary>
	/// Behaves like assigning curState, since the setter already ignores equal values. It leaves
	/// statelog untouched and always returns true.
	/// </summary>
	private bool SetState(HiveState newState)
	{
		if (curState != newState)
		{
			curState = newState;
		}
		return true;
	}

	private void SetInitializeInfo(string _did, string _isPGSLogin, string _playerName, string _playerID)
	{
		Log("HiveSDKMgr::SetInitializeInfo, _did='{0}', _isPGSLogin='{1}', _playerName='{2}', _playerID='{3}'", _did, _isPGSLogin, _playerName, _playerID);
		hive_did = _did;
		hive_isPGSLogin = _isPGSLogin;
		hive_playerName = _playerName;
		hive_playerid = _playerID;
	}

	/// <summary>
	/// Stores the sign-in result. The session token is also written to the log while showLog is on.
	/// </summary>
	private void SetLoginInfo(ProtoDefine.GameProtocol.LoginType _loginType, string _vid, string _uid, string _sessionToken)
	{
		Log("HiveSDKMgr::SetLoginInfo, _loginType='{0}', _vid='{1}', _uid='{2}', _sessionToken='{3}'", _loginType, _vid, _uid, _sessionToken);
		hive_loginType = _loginType;
		hive_vid = _vid;
		hive_uid = _uid;
		hive_sessionToken = _sessionToken;
	}

	/// <summary>
	/// Links a catalog entry to a game shop id; a billing code with no catalog entry is ignored.
	/// </summary>
	public void DoMappingShopID(string billingcode, int shopID)
	{
		var info = FindInApp(billingcode);
		if (info != null)
		{
			info.SetShopID(shopID);
		}
	}

	/// <summary>
	/// True when there is no store and for an empty billing code. Otherwise it is true only when
	/// the full product id built from the code is in the catalog.
	/// </summary>
	public bool HasProductItemInHiveOne(string billing_code)
	{
		if (noUseStore)
		{
			return true;
		}
		else
		{
			if (!string.IsNullOrEmpty(billing_code))
			{
				string pid = GetInappPID(billing_code);
				return _inappDescDic.ContainsKey(pid);
			}
			else
			{
				return true;
			}
		}
	}

	/// <summary>
	/// Turns the billing code into the full product id before the lookup. FindInAppByPid takes the
	/// full id as it is.
	/// </summary>
	public InappDescriptionData FindInApp(string billing_code)
	{
		InappDescriptionData item;
		if (!string.IsNullOrEmpty(billing_code))
		{
			string pid = GetInappPID(billing_code);
			if (_inappDescDic.TryGetValue(pid, out item))
			{
				return item;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the price text for a product. It tries the store's formatted price from the catalog
	/// first, then the caller's default amount with a "¥" prefix, then a Korean won format, and
	/// finally "notfound".
	/// </summary>
	public string GetAmount(string billing_code, string defaultAmount)
	{
        bool isNoPayment = !useHive || noUseStore;

        InappDescriptionData item;
        if (!string.IsNullOrEmpty(billing_code) && _inappDescDic.TryGetValue(GetInappPID(billing_code), out item))
        {
            return item.customFormattedString;
        }

        else if(!string.IsNullOrEmpty(defaultAmount))
        {
            // int.Parse throws FormatException on text that is not a whole number. Example:
            // defaultAmount "100000" becomes "100,000" and the result is "¥100,000".
            var final_val = int.Parse(defaultAmount).ToString();
            var results = string.Empty;

            if (final_val.Length > 3)
            {
                final_val = final_val.Insert(3, ","); //현재 정책에서 10,000원보다 작은수가 없으므로 그런수가 6,52,41 이런방식으로 표기된다. (ex 1,35,000 == 135,000)또는 이 10,000자릿수의 표현생략
            }
            return string.Format("¥{0}", final_val);
        }

        else if (isNoPayment)
        {
            // Reached only when no catalog entry matched and defaultAmount is null or empty. The
            // "c0" format gives the culture's currency form with no decimal digits.
            System.Globalization.NumberFormatInfo nfi = new CultureInfo("ko-KR").NumberFormat;
            var final_val = ExtendUtility.ParseInt(defaultAmount, 0).ToString("c0", nfi);
            return final_val;
        }
        else
        {
            // actually this route is not expected.
            return "notfound";
        }
	}

	private InappDescriptionData FindInAppByPid(string pid)
	{
		InappDescriptionData item;
		if (!string.IsNullOrEmpty(pid))
		{
			if (_inappDescDic.TryGetValue(pid, out item))
			{
				return item;
			}
		}

		return null;
	}

	/// <summary>
	/// Builds the full store product id: a fixed prefix followed by the billing code, so "dia01"
	/// becomes the prefix plus "dia01". Every lookup by billing code passes through here, so the
	/// prefix has to match the ids the store returns.
	/// </summary>
	public string GetInappPID(string billing_code)
	{
		return "com.galrarex.thelight.normal.freefull.google.global.android.common." + billing_code;
    }

	public void ShowProductInfo()
	{
		Debug.LogFormat("show product count ='{0}'", _inappDescDic.Count);

		var iter = _inappDescDic.GetEnumerator();
		while (iter.MoveNext())
		{
			InappDescriptionData desc = iter.Current.Value;
			desc.PrintInfo();
		}
	}

	/// <summary>
	/// The SDK module has no coupon call, so the coupon step closes at once.
	/// </summary>
	private void Call_RequestCoupon()
	{
		Log("Call_RequestCoupon()");

		// The direct assignment raises the state event but adds no statelog entry for
		// HiveCoupon_Try.
		curState = HiveState.HiveCoupon_Try;
		Finish_CouponProcess(true);
	}

	/// <summary>
	/// The chain goes on to the full banner whatever isOK holds.
	/// </summary>
	private void Finish_CouponProcess(bool isOK)
	{
		curState = HiveState.HiveCoupon_End;
		TryFullBannerState();
	}

	/// <summary>
	/// Asks the store for purchases that were paid but not finished. It changes no state; the
	/// answer goes through ResultDelegate to Back_InappRestore. With an empty catalog it returns at
	/// once, because GetPurchaseInfo would reject every restored pid.
	/// </summary>
	public void Call_InappRestore()
	{
		Log("Call_InappRestore()");

		if (!useHive)
		{
			return;
		}

		if (noUseStore)
		{
			return;
		}

		if (!isValidProductState)
		{
			return;
		}

		// Only the idle logged-in state is allowed, so a restore cannot overlap a purchase or
		// finish that is in progress.
		if (curState != HiveState.GameServerLogin_End)
		{
			string msg = GetStateErrorMsg("Call_InappRestore", HiveState.InappPurchase_Try);
			Msgbox_Notify("msgbox_title_restore", "msgbox_invalid_inapp_restore_state", msg);
			return;
		}

		C2SModule.Error e;
		if (!C2SModule.Inapp.Restore(null, out e))
		{
			string msg = GetErrorMsg("Call_InappRestore", e);
			// NORMAL				= 0,		 success or progress
			// DUPLICATED			= -5001,	 duplicated request
			// IAP_DEACTIVATED		= -5000,	 deactivated payment.
			if (((int)e.code) == -5000)
			{
				Msgbox_Notify("msgbox_title_restore", "msgbox_error_deactivated_inapp_payment", msg);
			}
			else
			{
				Msgbox_Notify("msgbox_title_restore", "msgbox_error_restore_api_call", msg);

				// restore error 이면 알려주기
				{
					string logmsg = string.Format("[restore call] {0}", msg);
					ExceptionHandler.Instance.SendLog(logmsg);
				}
			}
			return;
		}
	}

	/// <summary>
	/// Each restored purchase goes through RecvPurchase. That sets GameServerLogin_End and raises
	/// eventRecvInappPurchase once per valid item; a bad item shows a buy-fail notice and the loop
	/// goes on to the next.
	/// </summary>
	private void Back_InappRestore(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_InappRestore()");

		if (!useHive)
		{
			return;
		}

		if (noUseStore)
		{
			return;
		}

		if (error != null)
		{
			string msg = GetErrorMsg("Back_InappRestore", error);
			Msgbox_Notify("msgbox_title_restore", "msgbox_error_restore_api_call", msg);
			return;
		}

		// Each purchase the store still holds unfinished goes on as a paid purchase.
		List<object> list = arg.ContainsKey("list") ? arg["list"] as List<object> : null;
		// Entries are cast to C2SModule.Parameter; any other element type in the list throws
		// InvalidCastException.
		if (list != null)
		{
			foreach (C2SModule.Parameter item in list)
			{
				RecvPurchase(item);
			}
		}
	}

	/// <summary>
	/// Buys one product by its billing code, from the idle logged-in state only. The store answers
	/// in Back_InappPurchase.
	/// </summary>
	public void Call_InappPurchase(string billing_code)
	{
		Log("Call_InappPurchase()");

		if (!useHive)
		{
			return;
		}

		if (noUseStore)
		{
			return;
		}

		// Any other state, including a purchase or finish still running, is refused with a notice
		// and the state is left as it is.
		if (curState != HiveState.GameServerLogin_End)
		{
			string msg = GetStateErrorMsg("Call_InappPurchase", HiveState.InappPurchase_Try);
			Msgbox_Notify("msgbox_title_buy_fail", "msgbox_error_inapp_api_call", msg);
			return;
		}

		// The state moves to InappPurchase_Try before the SDK call, so a refused call has to be
		// turned back; Fail_Purchase_ToGameServerEndState does that.
		ChangeState(HiveState.InappPurchase_Try);

		C2SModule.Parameter arg = new C2SModule.Parameter();
		// The store takes the full product id, not the billing code.
		arg["pid"] = GetInappPID(billing_code);

		C2SModule.Error e;
		if (!C2SModule.Inapp.Purchase(arg, out e))
		{
			Fail_Purchase_ToGameServerEndState("msgbox_error_inapp_api_call", GetErrorMsg("Call_InappPurchase", e));
			return;
		}
		ChangeState(HiveState.InappPurchase_Ing);
	}

	/// <summary>
	/// An error answer means the purchase was not paid (or was cancelled): the state goes back to
	/// GameServerLogin_End and nothing is handed on.
	/// </summary>
	private void Back_InappPurchase(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_InappPurchase()");

		if (!useHive)
		{
			return;
		}

		if (noUseStore)
		{
			return;
		}

		// An answer that arrives outside a purchase only shows a notice and leaves the state
		// unchanged.
		if (curState != HiveState.InappPurchase_Try && curState != HiveState.InappPurchase_Ing)
		{
			string msg = GetStateErrorMsg("Back_InappPurchase", HiveState.InappPurchase_End);
			Msgbox_Notify("msgbox_title_buy_fail", "msgbox_error_inapp_api_call", msg);
			return;
		}

		if (error != null)
		{
			Fail_Purchase_ToGameServerEndState("msgbox_error_inapp_api_call", GetErrorMsg("Back_InappPurchase", error));
			return;
		}

		RecvPurchase(arg);
	}

	/// <summary>
	/// Shared by new purchases and restores. The purchase is checked first; on any failure the user
	/// sees a buy-fail notice, the state returns to GameServerLogin_End and no event is raised.
	/// </summary>
	private void RecvPurchase(C2SModule.Parameter arg)
	{
		PurchaseInfo info = new PurchaseInfo();
		string errorLocalKey;
		string errorMsg;
		if (GetPurchaseInfo(arg, ref info, out errorLocalKey, out errorMsg) == null)
		{
			Fail_Purchase_ToGameServerEndState(errorLocalKey, errorMsg);
			return;
		}

		// Call_InappFinish runs only from the idle logged-in state.
		ChangeState(HiveState.GameServerLogin_End);

		// With no listener attached, nothing in this class calls Call_InappFinish for this
		// purchase.
		if (eventRecvInappPurchase != null)
			eventRecvInappPurchase(info);
	}

	/// <summary>
	/// Common exit for a failed purchase step. It shows a notice with the given message key and
	/// debug text, then returns to the idle logged-in state so the next purchase can start.
	/// </summary>
	private void Fail_Purchase_ToGameServerEndState(string errorLocalKey, string errorMsg)
	{
		Msgbox_Notify("msgbox_title_buy_fail", errorLocalKey, errorMsg);

		ChangeState(HiveState.GameServerLogin_End);
	}

	/// <summary>
	/// Gives the first requested product id for error reports, or "zeroRequestPid" when none was
	/// requested. The initial "invalid" is always replaced.
	/// </summary>
	private string requestFirstPid()
	{
		string first_pid = "invalid";
		if (_requestProductIDs.Count <= 0)
		{
			first_pid = "zeroRequestPid";
		}
		else
		{
			first_pid = _requestProductIDs[0];
		}

		return first_pid;
	}

	/// <summary>
	/// Fills the catalog from the product list that initialize requested. An error answer only
	/// reports and returns, without CheckInappIDs. An answer without a list also reports but still
	/// runs the check, which then lists every requested id not yet in the catalog.
	/// </summary>
	private void Back_InappDescription(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_InappDescription()");

		if (!useHive)
		{
			return;
		}

		// 11/25
		// 클라 하드코딩 요청건관련.
		// 결제상품 하드코딩 이슈로 인한 버그리포트 업데이트, 함수에 메시지박스를 추가하여 버그리포트를 강제하는 코드 수정
		// 상품이 hive에서 정상적으로 전송되지 않는다면 하드코딩끝으로 우회할 수 있게 판정문을 추가
		if (error != null)
		{
			//20151123
			if (initializeCallCount == 1 && IsServiceAppID())
			{
				// Reports go out only for the first initialize attempt, because IsServiceAppID
				// returns true.
				string err_msg = GetErrorMsg("hive inapp description error", error);
				string sendmsg = string.Format("{0} initializeCallCount='{1}' requestPid[0]='{2}'", err_msg, initializeCallCount, requestFirstPid());
				ExceptionHandler.Instance.SendLog(sendmsg);
			}
			return;
		}

		//20151123
		if (!arg.ContainsKey("list"))
		{
			if (initializeCallCount == 1 && IsServiceAppID())
			{
				string err_msg = "hive inapp description error not found list arg";
				string sendmsg = string.Format("[{0}] initializeCallCount='{1}' requestPid[0]='{2}'", err_msg, initializeCallCount, requestFirstPid());
				ExceptionHandler.Instance.SendLog(sendmsg);
			}
		}

		if (arg.ContainsKey("list"))
		{
			List<string> errorCollect = new List<string>();

			List<object> list = arg["list"] as List<object>;
			// Each list entry is read as a Dictionary<string, object>, and its pid is the full
			// store product id.
			foreach (Dictionary<string, object> item in list)
			{
				string pid = GetParamString(item, "pid");
				if (string.IsNullOrEmpty(pid))
				{
					// An entry without a pid is skipped. It is reported and collected for the
					// notice only on the first initialize.
					if (initializeCallCount == 1)
					{
						string pidState = string.Format("invalid pid. recv='{0}'", pid);
						errorCollect.Add(pidState);

						//20151123
						ExceptionHandler.Instance.SendLog(pidState);
					}
					continue;
				}

				Debug.LogFormat("shop pid = '{0}'", pid);
				

				if (_inappDescDic.ContainsKey(pid))
				{
					// 중복된 제품이 발견되면 추가하지 않음 처리.
					// 만약에 서버가 여러개인데 allInappDescription을 불러서 softInitialize()에 처리를 한다면!
					continue;
				}

				// Missing fields become empty strings through GetParamString, so an entry is
				// stored even when it has no price.
				string formattedString = GetParamString(item, "formattedString");
				string localizedTitle = GetParamString(item, "localizedTitle");
				string localizedDescription = GetParamString(item, "localizedDescription");
				string currencyCode = GetParamString(item, "currencyCode");
				string amountMicros = GetParamString(item, "amountMicros");
				InappDescriptionData inappDesc = new InappDescriptionData(
					pid, formattedString, localizedTitle, localizedDescription, currencyCode, amountMicros);

				_inappDescDic.Add(pid, inappDesc);
			}

			int total_errors = errorCollect.Count;
			// Collected pid errors go into one notice, after a leading blank line and one error
			// per line.
			if (total_errors > 0)
			{
				string errMsg = "\n";
				for (int i = 0; i < total_errors; ++i)
				{
					errMsg = errMsg + "\n" + errorCollect[i];
				}

				//20151123
				Msgbox_Notify("msgbox_title_initialize_error", "msgbox_initialize_inapp_item_error", errMsg);
			}
		}

		// check inapp pids
		CheckInappIDs();
	}

	/// <summary>
	/// Compares each requested id with the catalog. Only the first missing id is sent to
	/// ExceptionHandler, but the notice lists every missing id, one per line. Example: 53 requested
	/// and 51 received gives one report and a two-line notice; when all are present nothing is
	/// shown.
	/// </summary>
	private void CheckInappIDs()
	{
		List<string> notFoundList = new List<string>();
		bool error_once = true;

		int total = _requestProductIDs.Count;
		for (int i = 0; i < total; ++i)
		{
			if ( !_inappDescDic.ContainsKey (_requestProductIDs [i])) 
			{
				notFoundList.Add (_requestProductIDs [i]);

				if (error_once) 
				{
					string msg = string.Format ("hive inapp description error not found pid='{0}'", _requestProductIDs [i]);
					ExceptionHandler.Instance.SendLog (msg);
					error_once = false;
				}
			}
		}

		total = notFoundList.Count;
		if ( notFoundList.Count > 0 ) 
		{
			string errMsg = string.Empty;
			for (int i = 0; i < total; ++i) 
			{
				errMsg = errMsg + "\n" + notFoundList [i];
			}

			Msgbox_Notify(
				"msgbox_title_initialize_error", 
				"msgbox_initialize_inapp_item_error", 
				errMsg);
		}
	}

	/// <summary>
	/// Checks in this order and stops at the first failure: pid present, pid in the catalog,
	/// receipt map present, receipt text, signature text. It returns the catalog entry on success,
	/// or null with a message key and debug text. A catalog miss leaves the message key empty.
	/// </summary>
	private InappDescriptionData GetPurchaseInfo(C2SModule.Parameter arg, ref PurchaseInfo info, out string errorLocailKey, out string errorMsg)
	{
		InappDescriptionData item = null;
		errorLocailKey = string.Empty;
		errorMsg = string.Empty;

		info.pid = GetParamString(arg, "pid");
		if (string.IsNullOrEmpty(info.pid))
		{
			errorLocailKey = "msgbox_error_invliad_productid";
			errorMsg = "invalid pid";

			return null;
		}

		item = FindInAppByPid(info.pid);
		if (item == null)
		{
			errorLocailKey = string.Empty;
			errorMsg = string.Format("not found inapp description. pid='{0}'", info.pid);

			return null;
		}

		// A missing quantity counts as 1.
		info.quantity = GetParamInt(arg, "quantity", 1);

		Dictionary<string, object> receipt_data = GetParamDictionary(arg, "receipt");
		if (receipt_data == null)
		{
			errorLocailKey = "msgbox_error_invliad_receipt_data";
			errorMsg = string.Format("invalid receipt. pid='{0}'", info.pid);

			return null;
		}
		// A receipt map lacking either key throws KeyNotFoundException here; a key that is present
		// with an empty value is caught by the checks below.
		info.receipt = (string)receipt_data["GOOGLEPLAY_RECEIPT"];
		info.signature = (string)receipt_data["GOOGLEPLAY_SIGNATURE"];

		if (string.IsNullOrEmpty(info.receipt))
		{
			errorLocailKey = "msgbox_error_invliad_receipt";
			errorMsg = string.Format("invalid receipt. pid='{0}' receipt='{1}'", info.pid, info.receipt);

			return null;
		}

		if (string.IsNullOrEmpty(info.signature))
		{
			errorLocailKey = "msgbox_error_invliad_signature";
			errorMsg = string.Format("invalid receipt. pid='{0}' signature='{1}'", info.pid, info.signature);

			return null;
		}

		return item;
	}

	/// <summary>
	/// Reports to the store whether the game server accepted the purchase handed out by
	/// eventRecvInappPurchase. From any state other than GameServerLogin_End it shows a notice,
	/// forces that state and sends nothing.
	/// </summary>
	public void Call_InappFinish(bool isSuccess)
	{
		Log("Call_InappFinish()");

		if (!useHive)
		{
			return;
		}

		if (noUseStore)
		{
			return;
		}

		// 결제과정에서 문제가 일어나는 중이라면 단순히 hive에게 값을 넣어준다.
		if (curState != HiveState.GameServerLogin_End)
		{
			string msg = GetStateErrorMsg("Call_InappFinish", HiveState.InappFinish_Try);
			Msgbox_Notify("msgbox_title_buy_fail", "msgbox_error_inapp_finish_processing", msg);

			ChangeState(HiveState.GameServerLogin_End);
			return;
		}

		ChangeState(HiveState.InappFinish_Try);

		C2SModule.Parameter arg = new C2SModule.Parameter();
		// The store receives the game server's verdict as isPurchaseSuccess.
		arg["isPurchaseSuccess"] = isSuccess;

		C2SModule.Error e;
		if (!C2SModule.Inapp.Finish(arg, out e))
		{
			Fail_Purchase_ToGameServerEndState("msgbox_error_inapp_api_call", GetErrorMsg("HiveFSM_InappFinish_Try", e));
			return;
		}
		ChangeState(HiveState.InappFinish_Ing);
	}

	/// <summary>
	/// Always ends at GameServerLogin_End, with or without an error; a wrong state only adds a
	/// notice. The error argument is logged only by ResultDelegate.
	/// </summary>
	private void Back_InappFinish(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_InappFinish()");

		if (!useHive)
		{
			return;
		}

		if (noUseStore)
		{
			return;
		}

		if (curState != HiveState.InappFinish_Try && curState != HiveState.InappFinish_Ing)
		{
			string msg = GetStateErrorMsg("Back_InappFinish", HiveState.GameServerLogin_End);
			Msgbox_Notify("msgbox_title_buy_fail", "msgbox_error_inapp_finish_processing", msg);
		}

		ChangeState(HiveState.GameServerLogin_End);
	}

	private bool IsServiceAppID()
	{
	    return true;
	}

	/// <summary>
	/// First step of the sign-in chain and the only way out of Start. A second call while the first
	/// is pending is ignored. A call from any other state is reported with statelog and restarts
	/// the game. After a logout, ClearHiveInfo has already put the state back to Start, so
	/// initialize can run again.
	/// </summary>
	public void Call_InitializeSDK()
	{
		Log("Call_InitializeSDK()");

		if (!useHive)
		{
			return;
		}

		if (restartForLogout)
		{
			// The logout flag only needs to survive the ClearHiveInfo in Back_Logout, so the next
			// initialize drops it.
			restartForLogout = false;
		}

		if (curState == HiveState.Initialize_Ing)
		{
			return;
		}

		if (curState != HiveState.Start)
		{
			string msg = GetStateErrorMsg("hive initialize call", HiveState.Initialize_Try);
			ExceptionHandler.Instance.SendLog("[hive initialize] " + msg + "/ StateLog : " + statelog);
			Msgbox_Restart("msgbox_title_initialize_error", "msgbox_initialize_hive_error", msg);
			return;
		}

		ChangeState(HiveState.Initialize_Try);

		string serverID = string.Empty;
		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["showLog"] = showLog;
		arg["useStaging"] = useStaging;
		arg["permissionWriteExternalStorage"] = true;
		arg["useDevelo"] = "iOS";
		arg["devMode"] = "AOS";
		// serverId is sent as an empty string.
		arg["serverId"] = serverID;
		arg["Sns"] = MakeParam_Sns();
		// Also rebuilds _requestProductIDs, which CheckInappIDs later compares with the catalog.
		arg["Inapp"] = MakeParam_InApp();
		arg["Push"] = MakeParam_Push();              // do nothing.
		arg["Promotion"] = MakeParam_Promotion();    // do nothing.
		arg["showNotice"] = !useSeparateNotice;			// NOTICE - I don't know purpose of this parameter.

		Log("try social initialize()");
		Debug.LogFormat("hive serverID='{0}'", serverID);

		// Counted before the SDK call, so a refused call counts too; Back_InappDescription reports
		// only while the count is 1.
		initializeCallCount++;
		C2SModule.Error e;

		if (!C2SModule.Social.Initialize(arg, out e))
		{
			string msg = GetErrorMsg("hive initialize call error", e);
			ExceptionHandler.Instance.SendLog("[hive initialize] " + msg + "/ StateLog : " + statelog);
			Msgbox_Restart("msgbox_title_initialize_error", "msgbox_initialize_hive_error", msg);
			return;
		}

		ChangeState(HiveState.Initialize_Ing);
	}

	/// <summary>
	/// Accepts the answer in Initialize_Try or Initialize_Ing. It stores the device id and player
	/// fields, which ClearHiveInfo keeps across a logout.
	/// </summary>
	private void Back_InitializeSDK(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_InitializeSDK()");

		if (!useHive)
		{
			return;
		}

		if (error != null)
		{
			string msg = GetErrorMsg("hive initialize back error", error);
			ExceptionHandler.Instance.SendLog("[hive initialize] " + msg + "/ StateLog : " + statelog);
			Msgbox_Restart("msgbox_title_initialize_error", "msgbox_initialize_hive_error", msg);
			return;
		}

		if (curState != HiveState.Initialize_Try && curState != HiveState.Initialize_Ing)
		{
			string msg = GetStateErrorMsg("hive initialize back state error", HiveState.Initialize_End);
			ExceptionHandler.Instance.SendLog("[hive initialize] " + msg + "/ StateLog : " + statelog);
			Msgbox_Restart("msgbox_title_initialize_error", "msgbox_initialize_hive_error", msg);
			return;
		}

		// ex) isPGSLogin : false
		string did = GetParamString(arg, "did");
		string isPGSLogin = GetParamString(arg, "isPGSLogin");
		string playerName = GetParamString(arg, "playername");
		string playerID = GetParamString(arg, "playerid");

		SetInitializeInfo(did, isPGSLogin, playerName, playerID);

		// With a separate notice, the chain waits at Initialize_End for Call_SocialShow. Otherwise
		// initialize was asked to show the notice itself, and the state jumps to SocialShow_End,
		// where login may start.
		if (useSeparateNotice)
		{
			// 호이브 Social::Show-Notice의 코드가 삭제됨에 따라 별도 호출이 제거됨.
			ChangeState(HiveState.Initialize_End);
		}
		else
		{
			ChangeState(HiveState.SocialShow_End);
		}
	}

	/// <summary>
	/// Shows the notice between initialize and login, and only while useSeparateNotice is on. It
	/// has to follow Back_InitializeSDK (Initialize_End); a repeat call while the notice is showing
	/// is ignored. The answer comes to Back_SocialShow as a per-call callback.
	/// </summary>
	public void Call_SocialShow()
	{
		Log("Call_SocialShow()");

		if (!useHive)
		{
			return;
		}

		if (!useSeparateNotice)
		{
			return;
		}

		if (curState == HiveState.SocialShow_Ing)
		{
			return;
		}

		if (curState != HiveState.Initialize_End)
		{
			string msg = GetStateErrorMsg("hive social show call", HiveState.SocialShow_Try);
			ExceptionHandler.Instance.SendLog("[hive social show] " + msg + "/ StateLog : " + statelog);
			Msgbox_Restart("msgbox_title_initialize_error", "msgbox_initialize_hive_error", msg);
			return;
		}

		ChangeState(HiveState.SocialShow_Try);

		string serverID = GetServerID_string();
		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["type"] = "notice";
		arg["serverId"] = serverID;

		Debug.LogFormat("Call_SocialShow() server id ='{0}'", serverID);

		C2SModule.Error e;
		if (!C2SModule.Social.Show(arg, out e, Back_SocialShow))
		{
			string msg = GetErrorMsg("hive social show call error", e);
			ExceptionHandler.Instance.SendLog("[hive social show] " + msg + "/ StateLog : " + statelog);
			Msgbox_Restart("msgbox_title_initialize_error", "msgbox_initialize_hive_error", msg);
			return;
		}

		ChangeState(HiveState.SocialShow_Ing);
	}

	/// <summary>
	/// Ends at SocialShow_End, the state that Call_IntegrationLogin accepts, which opens the way to
	/// the login window.
	/// </summary>
	public void Back_SocialShow(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_SocialShow()");

		if (!useHive)
		{
			return;
		}

		if (!useSeparateNotice)
		{
			return;
		}

		if (error != null)
		{
			string msg = GetErrorMsg("hive social show back error", error);
			ExceptionHandler.Instance.SendLog("[hive shcial show] " + msg + "/ StateLog : " + statelog);
			Msgbox_Restart("msgbox_title_initialize_error", "msgbox_initialize_hive_error", msg);
			return;
		}

		if (curState != HiveState.SocialShow_Try && curState != HiveState.SocialShow_Ing)
		{
			string msg = GetStateErrorMsg("hive social show back state error", HiveState.SocialShow_End);
			ExceptionHandler.Instance.SendLog("[hive social show] " + msg + "/ StateLog : " + statelog);
			Msgbox_Restart("msgbox_title_initialize_error", "msgbox_initialize_hive_error", msg);
			return;
		}

		string show_type = GetParamString(arg, "type");
		string show_state = GetParamString(arg, "state");
		Debug.LogFormat("social show. type='{0}' state='{1}'", show_type, show_state);

		ChangeState(HiveState.SocialShow_End);
	}
    #endregion

    #region tools func
    /// <summary>
    /// Asks the SDK for the sign-in type of the current session. Each successful login callback
    /// calls it.
    /// </summary>
    public void UpdateLastLoginType()
	{
		LastLoginAuthType = C2SModule.Sns.GetLoginType();
		Debug.LogFormat("last login authType = '{0}'", LastLoginAuthType);
	}

	/// <summary>
	/// Returns an empty string; it is used for the notice serverId and in the additionalInfo JSON.
	/// </summary>
	public string GetServerID_string()
	{
		return string.Empty;
	}

	private C2SModule.Parameter MakeParam_Sns()
	{
		C2SModule.Parameter arg_sns = new C2SModule.Parameter();

		arg_sns["useStaging"] = useStaging;

		return arg_sns;
	}

	/// <summary>
	/// Clears and refills _requestProductIDs on every call, so repeated initialize calls send the
	/// same 53 ids rather than a growing list. These are twelve dia codes and forty-one pack codes,
	/// each turned into a full product id.
	/// </summary>
	private C2SModule.Parameter MakeParam_InApp()
	{
		C2SModule.Parameter arg_inapp = new C2SModule.Parameter();

		arg_inapp["showLog"] = showLog;
		arg_inapp["useStaging"] = useStaging;

        _requestProductIDs.Clear();
        AddPidList(_requestProductIDs, "dia01");
        AddPidList(_requestProductIDs, "dia02");
        AddPidList(_requestProductIDs, "dia03");
        AddPidList(_requestProductIDs, "dia04");
        AddPidList(_requestProductIDs, "dia05");
        AddPidList(_requestProductIDs, "dia06");
        AddPidList(_requestProductIDs, "dia07");
        AddPidList(_requestProductIDs, "dia08");
        AddPidList(_requestProductIDs, "dia09");
        AddPidList(_requestProductIDs, "dia10");
        AddPidList(_requestProductIDs, "dia11");
        AddPidList(_requestProductIDs, "dia12");
        AddPidList(_requestProductIDs, "pack01");
        AddPidList(_requestProductIDs, "pack02");
        AddPidList(_requestProductIDs, "pack03");
        AddPidList(_requestProductIDs, "pack04");
        AddPidList(_requestProductIDs, "pack05");
        AddPidList(_requestProductIDs, "pack06");
        AddPidList(_requestProductIDs, "pack07");
        AddPidList(_requestProductIDs, "pack08");
        AddPidList(_requestProductIDs, "pack09");
        AddPidList(_requestProductIDs, "pack10");
        AddPidList(_requestProductIDs, "pack11");
        AddPidList(_requestProductIDs, "pack12");
        AddPidList(_requestProductIDs, "pack13");
        AddPidList(_requestProductIDs, "pack14");
        AddPidList(_requestProductIDs, "pack15");
        AddPidList(_requestProductIDs, "pack16");
        AddPidList(_requestProductIDs, "pack17");
        AddPidList(_requestProductIDs, "pack18");
        AddPidList(_requestProductIDs, "pack19");
        AddPidList(_requestProductIDs, "pack20");
        AddPidList(_requestProductIDs, "pack21");
        AddPidList(_requestProductIDs, "pack22");
        AddPidList(_requestProductIDs, "pack23");
        AddPidList(_requestProductIDs, "pack24");
        AddPidList(_requestProductIDs, "pack25");
        AddPidList(_requestProductIDs, "pack26");
        AddPidList(_requestProductIDs, "pack27");
        AddPidList(_requestProductIDs, "pack28");

        AddPidList(_requestProductIDs, "pack29");
        AddPidList(_requestProductIDs, "pack30");
        AddPidList(_requestProductIDs, "pack31");
        AddPidList(_requestProductIDs, "pack32");
        AddPidList(_requestProductIDs, "pack33");
        AddPidList(_requestProductIDs, "pack34");
        AddPidList(_requestProductIDs, "pack35");
        AddPidList(_requestProductIDs, "pack36");
        AddPidList(_requestProductIDs, "pack37");
        AddPidList(_requestProductIDs, "pack38");
        AddPidList(_requestProductIDs, "pack39");
        AddPidList(_requestProductIDs, "pack40");
        AddPidList(_requestProductIDs, "pack41");

        arg_inapp["pidList"] = _requestProductIDs;
		// Receipts from this market are later read from the GOOGLEPLAY_RECEIPT and
		// GOOGLEPLAY_SIGNATURE keys in GetPurchaseInfo.
		arg_inapp["marketTarget"] = "googleplay";

		return arg_inapp;
	}
	/// <summary>
	/// Empty billing codes are skipped, so they never reach the request list.
	/// </summary>
	private void AddPidList(List<string> pidList, string billing_code)
	{
		if (string.IsNullOrEmpty(billing_code))
		{
			return;
		}

		string pid = GetInappPID(billing_code);
		pidList.Add(pid);

		Debug.LogFormat("add pid = '{0}'", pid);
	}
	private C2SModule.Parameter MakeParam_Push()
	{
		C2SModule.Parameter arg_push = new C2SModule.Parameter();

		arg_push["showLog"] = showLog;
		arg_push["useStaging"] = useStaging;

		return arg_push;
	}

	private C2SModule.Parameter MakeParam_Promotion()
	{
		C2SModule.Parameter arg_promotion = new C2SModule.Parameter();

		arg_promotion["showLog"] = showLog;
		arg_promotion["useStaging"] = useStaging;

		return arg_promotion;
	}

	#endregion

	#region Hive Push - 스테이지 환경 미지원

	/// <summary>
	/// Sends an empty parameter to read the current settings; lastRequestType records that the next
	/// answer belongs to a load.
	/// </summary>
	public void Call_GetPushDescription()
	{
		Log("Call_GetPushDescription");

		if (!useHive)
		{
			return;
		}

		pushOption.lastRequestType = PushOption.RequestType.Load;
		Call_PushDescription_impl(new C2SModule.Parameter());
	}

	/// <summary>
	/// Resends the settings already held in pushOption.
	/// </summary>
	public void Call_PushDescription_Default()
	{
		Log("Call_PushDescription");

		Call_PushDescription(
			pushOption.usePush,
			pushOption.sound,
			pushOption.vibrate,

			pushOption.operationGCM,
			pushOption.operationLocal,
			pushOption.useNotice,
			pushOption.useNight);
	}

	/// <summary>
	/// Saves the seven flags through the SDK and sets lastRequestType to Setting. The answer lands
	/// in Back_PushDescription, which writes the returned values into pushOption.
	/// </summary>
	public void Call_PushDescription(
		bool usePush,
		bool sound,
		bool vibrate,

		bool operationGCM,
		bool operationLocal,
		bool useNotice,
		bool useNight)
	{
		Log("Call_PushDescription");

		if (!useHive)
		{
			return;
		}

		pushOption.lastRequestType = PushOption.RequestType.Setting;

		C2SModule.Parameter param = new C2SModule.Parameter();
		param["usePush"] = usePush;
		param["sound"] = sound;
		param["vibrate"] = vibrate;

		param["operationGCM"] = operationGCM;
		param["operationLocal"] = operationLocal;
		param["useNotice"] = useNotice;
		param["useNight"] = useNight;

		Call_PushDescription_impl(param);
	}

	/// <summary>
	/// Both load and save go through here. A refused call is only reported, so pushOption keeps its
	/// old values.
	/// </summary>
	private void Call_PushDescription_impl(C2SModule.Parameter arg)
	{
		Log("Call_PushDescription_impl");

		C2SModule.Error e;
		if (!C2SModule.Push.Description(arg, out e, Back_PushDescription))
		{
			string msg = GetErrorMsg(string.Empty, e);
			ExceptionHandler.Instance.SendLog("[Call_PushDescription] " + msg);
		}
	}

	/// <summary>
	/// Each key missing from the answer keeps its current pushOption value, because that value is
	/// the fallback passed to GetParamBool. A null answer or an error leaves pushOption untouched.
	/// </summary>
	private void Back_PushDescription(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_PushDescription");

		if (arg == null)
		{
			ExceptionHandler.Instance.SendLog("[PushDescription] argument is null");
			return;
		}

		if (error != null)
		{
			string msg = GetErrorMsg(string.Empty, error);
			ExceptionHandler.Instance.SendLog("[Call_PushDescription] " + msg);
			return;
		}

		bool usePush = GetParamBool(arg, "usePush", pushOption.usePush);
		bool sound = (GetParamBool(arg, "sound", pushOption.sound));
		bool vibrate = (GetParamBool(arg, "vibrate", pushOption.vibrate));

		bool operationGCM = (GetParamBool(arg, "operationGCM", pushOption.operationGCM));
		bool operationLocal = GetParamBool(arg, "operationLocal", pushOption.operationLocal);
		bool useNotice = (GetParamBool(arg, "useNotice", pushOption.useNotice));
		bool useNight = GetParamBool(arg, "useNight", pushOption.useNight);

		Log("PushDescription\n usePush='{0}'\n useSound='{1}'\n useVibrate='{2}'\n useOperationGCM='{3}'\n useOperationLocal='{4}'\n useNotice='{5}'\n useNight='{6}'",
			usePush, sound, vibrate, operationGCM, operationLocal, useNotice, useNight);
		pushOption.Set(usePush, sound, vibrate, operationGCM, operationLocal, useNotice, useNight);
	}

	/// <summary>
	/// Schedules a local push 'after' seconds from now. The same id is unregistered first, so a new
	/// registration replaces the old one, and the old one is gone even when the filters below drop
	/// the new push. A push is dropped when its type is filtered or it would fire inside the quiet
	/// window; otherwise its delay is saved and it goes to the SDK.
	/// </summary>
	public void Call_LocalPushRegister(LocalPush pushInfo)
	{
		Log("Call_LocalPushRegister()");

		if (!useHive)
		{
			return;
		}

		Call_LocalPushUnRegister(pushInfo.pushId);

		if (IsPushLocalFilter(pushInfo.PushType))
		{
			return;
		}

		if (IsTimerRegister((int)pushInfo.after))
		{
			return;
		}

		// Saved before the SDK call, so IsRegister reports the push even if the SDK refuses it.
		DataStorage.Option_Push.SavePushTimer(pushInfo.pushId, (int)pushInfo.after);

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["pushId"] = pushInfo.pushId;
		arg["title"] = pushInfo.title;
		arg["message"] = pushInfo.message;
		arg["ticker"] = pushInfo.ticker;
		arg["type"] = DefinePush.PushStateType(pushInfo.Statetype);
		arg["icon"] = "game_icon";
		arg["sound"] = pushInfo.sound;
		arg["active"] = pushInfo.active;
		arg["after"] = pushInfo.after;

		if (Debug.isDebugBuild)
		{
			Debug.Log("<----------------------------------------->");
            Debug.LogFormat("Push ID : {0}", pushInfo.pushId);
			Debug.LogFormat("Title : {0}", pushInfo.title);
			Debug.LogFormat("Msg : {0}", pushInfo.message);
			Debug.LogFormat("After : {0}", pushInfo.after);
			Debug.Log("<----------------------------------------->");
		}

		C2SModule.Error e;
		if (!C2SModule.Push.Register(arg, out e))
		{
			if (Debug.isDebugBuild)
			{
				Debug.LogFormat("Push error : {0} / arg : {1}", e, arg);
			}
		}
	}

	/// <summary>
	/// Saves only the two user switches. Sound, vibrate and the GCM flag are sent as true and the
	/// local flag as false; useNight is not sent, and lastRequestType stays as it was.
	/// </summary>
	public void Call_PushSetting(bool isAllPush, bool isNotice)
	{
		Log("Call_PushSetting()");

		if (Debug.isDebugBuild)
		{
			Debug.LogFormat("HiveSDK::Call_PushSetting AllPush : {0} isNotice : {1}", isAllPush, isNotice);
		}

		if (!useHive)
		{
			return;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["usePush"] = isAllPush;
		arg["useNotice"] = isNotice;
		arg["sound"] = true;
		arg["vibrate"] = true;
		arg["operationGCM"] = true;
		arg["operationLocal"] = false;
		Call_PushDescription_impl(arg);
	}

	/// <summary>
	/// The id sent is pushId when _type is none, otherwise it is built from _type. Local
	/// storage is cleared even when useHive is off.
	/// </summary>
	public void Call_LocalPushUnRegister(int pushId = 0, PushType _type = PushType.none)
	{
		Log("Call_LocalPushUnRegister() :" + pushId);

		int pid = _type == PushType.none ? pushId : DefinePush.GetPushID(_type);
		// Storage is cleared before the useHive check and the SDK call, so IsRegister turns false
		// even when the SDK is off or refuses.
		DataStorage.Option_Push.UnRegisterPush(pid);

		if (!useHive)
		{
			return;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["pushId"] = pid;

		C2SModule.Error e;
		if (!C2SModule.Push.Unregister(arg, out e))
		{
			if (Debug.isDebugBuild)
			{
				Debug.LogFormat("Push error : {0} / arg : {1}", e, arg);
			}
		}
	}

	public void ClearPushUnRegister(int pushid)
	{
		Call_LocalPushUnRegister(pushid, PushType.none);
	}

	/// <summary>
	/// Removes a saved push only when its stored delay, counted from now, lands inside the quiet
	/// window.
	/// </summary>
	public void TimerPushUnRegister(int pushId)
	{
		long timer = DataStorage.Option_Push.LoadPushTimer(pushId);
		if (IsTimerRegister(timer))
		{
			Call_LocalPushUnRegister(pushId);
		}
	}

	/// <summary>
	/// A stored delay of zero or less counts as not registered.
	/// </summary>
	public bool IsRegister(int pushId)
	{
		long timer = DataStorage.Option_Push.LoadPushTimer(pushId);
		if (timer > 0L)
			return true;
		else
			return false;
	}

	/// <summary>
	/// True when the push time option is on and a push due after this many seconds falls in its
	/// quiet window (start to end, which may cross midnight).
	/// </summary>
	private bool IsTimerRegister(long after)
	{
		if (!DataStorage.Option_Push.LoadPushOptionTimer())
		{
			return false;
		}

		System.TimeSpan at = System.DateTime.Now.AddSeconds(after).TimeOfDay;
		System.TimeSpan start = DataStorage.Option_Push.LoadStartTimeSpan();
		System.TimeSpan end = DataStorage.Option_Push.LoadEndTimeSpan();

		// Same-day window, with the end excluded: with 13:00 to 14:00, a push due at 13:30 is
		// inside and one due at 14:00 is not. Equal start and end give an empty window.
		if (start <= end)
		{
			return start <= at && at < end;
		}

		// Window across midnight: with 22:00 to 07:00, pushes due at 23:30 or 06:00 are inside and
		// one due at 12:00 is not.
		return start <= at || at < end;
	}

	/// <summary>
	/// Only explore pushes can be filtered, and only when the explore-finish alarm option is off;
	/// every other type passes.
	/// </summary>
	private bool IsPushLocalFilter(PushType pushType)
	{
		switch (pushType)
		{
			case PushType.explore:
				{
					if (!DataStorage.Option_Push.LoadExploreFinshAlram())
					{
						return true;
					}
				}
				break;
		}

		return false;
	}

	#endregion

	#region Login/Logout/GuestToHiveLogin

	public void Call_NormalLogin()
	{
		Log("Call_NormalLogin()");

		isSwitchLoginThenHiveLogin = false;

		Call_IntegrationLogin();
	}

	public void Call_EmptyAuthType_HiveLogin()
	{
		Log("Call_EmptyAuthType_HiveLogin()");

		isSwitchLoginThenHiveLogin = true;

		Call_IntegrationLogin();
	}

	/// <summary>
	/// Sign-in from a forced auto login or from the login window. Success goes on to user info,
	/// coupon and full banner; any failure restarts the game.
	/// </summary>
	private void Call_IntegrationLogin()
	{
		Log("Call_IntegrationLogin()");

		if (!useHive)
		{
			return;
		}

		// Accepted only after the notice step (SocialShow_End) or from AutoLogin_TryForce; from
		// any other state the game restarts.
		if (curState != HiveState.AutoLogin_TryForce && curState != HiveState.SocialShow_End)
		{
			string msg = GetStateErrorMsg("hive login call", HiveState.AutoLogin_Try);
			Msgbox_Restart("msgbox_title_login_error", "msgbox_hive_login_error", msg);
			return;
		}

		ChangeState(HiveState.AutoLogin_Try);
		C2SModule.Error e;
		// The answer comes to Back_IntegrationLogin as a per-call callback.
		if (!C2SModule.Sns.Login(null, out e, Back_IntegrationLogin))
		{
			string msg = GetErrorMsg("hive login call error", e);
			Msgbox_Restart("msgbox_title_login_error", "msgbox_hive_login_error", msg);
			return;
		}
		ChangeState(HiveState.AutoLogin_Ing);
	}

	/// <summary>
	/// Stores the vid, uid, session token and login type, then moves on to user info with the new
	/// vid.
	/// </summary>
	private void Back_IntegrationLogin(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_IntegrationLogin()");

		if (error != null)
		{
			string msg = GetErrorMsg("hive login back error", error);
			Msgbox_Restart("msgbox_title_login_error", "msgbox_hive_login_error", msg);
			return;
		}

		if (curState != HiveState.AutoLogin_Try && curState != HiveState.AutoLogin_Ing)
		{
			string msg = GetStateErrorMsg("hive login back", HiveState.AutoLogin_End);
			Msgbox_Restart("msgbox_title_login_error", "msgbox_hive_login_error", msg);
			return;
		}

		// An authType of "guest" gives the guest login type; anything else, including an empty
		// value, gives the account type.
		SetLoginInfo(ToLoginType(GetParamString(arg, "authType")), GetParamString(arg, "vid"), GetParamString(arg, "uid"), GetParamString(arg, "sessionToken"));
		UpdateLastLoginType();

		ChangeState(HiveState.AutoLogin_End);
		Call_HiveUserInfo(hive_vid);
	}

	/// <summary>
	/// Checks at start whether the SDK signs in on its own. The answer ends in AutoLogin_Success or
	/// AutoLogin_Fail; a call the SDK refuses (before initialize) stays at AutoLogin_Try.
	/// </summary>
	public void Call_IsAblePlay()
	{
		Log("Call_IsAblePlay()");

		if (!useHive)
		{
			return;
		}

		// There is no state check, so this may run from any state and overwrites it.
		ChangeState(HiveState.AutoLogin_Try);
		C2SModule.Error e;
		if (!C2SModule.Sns.Login(null, out e, Back_IsAblePlay))
		{
			string msg = GetErrorMsg("hive auto login call error", e);
			return;
		}
		ChangeState(HiveState.AutoLogin_Ing);
	}

	/// <summary>
	/// Unlike Back_IntegrationLogin, it neither checks the state nor fetches user info; an error
	/// just marks AutoLogin_Fail.
	/// </summary>
	private void Back_IsAblePlay(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_IsAblePlay()");

		if (error != null)
		{
			string msg = GetErrorMsg("hive auto login back error", error);
			ChangeState(HiveState.AutoLogin_Fail);
			return;
		}

		SetLoginInfo(ToLoginType(GetParamString(arg, "authType")), GetParamString(arg, "vid"), GetParamString(arg, "uid"), GetParamString(arg, "sessionToken"));
		UpdateLastLoginType();

		ChangeState(HiveState.AutoLogin_Success);
	}

	/// <summary>
	/// The session the plugin reports must be the one this manager signed in with.
	/// </summary>
	public void TryIsAble_AutoLoingInAble(string _platform, string _token, string _uid, string _pid)
	{
		Log("TryIsAble_AutoLoingInAble()");

		if (!useHive)
		{
			return;
		}

		ChangeState(HiveState.AutoLogin_Try);

		// Example: a matching platform, token, uid and pid gives AutoLogin_Success; an empty token
		// gives AutoLogin_Fail even when the stored token is empty too.
		bool isAble = !string.IsNullOrEmpty(_token)
			&& _platform == LastLoginAuthType
			&& _token == hive_sessionToken
			&& _uid == hive_uid
			&& _pid == hive_vid;

		ChangeState(isAble ? HiveState.AutoLogin_Success : HiveState.AutoLogin_Fail);
	}

	/// <summary>
	/// A guest sign-in is the guest login; any other is the account login.
	/// </summary>
	private ProtoDefine.GameProtocol.LoginType ToLoginType(string authType)
	{
		// authType comes from GetParamString and is never null, so Equals cannot throw here.
		return authType.Equals("guest") ? ProtoDefine.GameProtocol.LoginType.LoginType_Guest : ProtoDefine.GameProtocol.LoginType.LOGIN_HIVE10;
	}

	/// <summary>
	/// Last step of the sign-in chain. If the SDK accepts the banner call, the state waits at
	/// LoginFullBanner_Ing until Back_PromotionShow ends it. A refused call, or useHive off, ends
	/// the step at once.
	/// </summary>
	private void TryFullBannerState()
	{
		Log("TryFullBannerState()");

		ChangeState(HiveState.LoginFullBanner_Try);
		if (Show_FullBanner())
		{
			ChangeState(HiveState.LoginFullBanner_Ing);
		}
		else
		{
			// show full banner error.
			ChangeState(HiveState.LoginFullBanner_End);
		}
	}

	/// <summary>
	/// Ends the banner step only while it is running, so a promotion answer that arrives later
	/// cannot pull the state back from another step.
	/// </summary>
	private void TryFullBannerStateFinish()
	{
		if (curState == HiveState.LoginFullBanner_Try || curState == HiveState.LoginFullBanner_Ing)
		{
			ChangeState(HiveState.LoginFullBanner_End);
		}
	}

	private enum HiveLoginError
	{
		fail_func_call,
		invalid_try_state,
		invalid_recv_state,
	}

	/// <summary>
	/// Builds {vid, data: {Name, Level, Gold, Cash}}, with each value as passed.
	/// </summary>
	private C2SModule.Parameter MakeSelectLoginData(string _vid, string _name, string _level, string _gold, string _cash)
	{
		C2SModule.Parameter selectLoginData = new C2SModule.Parameter();
		selectLoginData["vid"] = _vid;
		C2SModule.Parameter data = new C2SModule.Parameter();
		data["Name"] = _name;
		data["Level"] = _level;
		data["Gold"] = _gold;
		data["Cash"] = _cash;
		selectLoginData["data"] = data;

		return selectLoginData;
	}

	/// <summary>
	/// Links a guest session to an account, and only guests can start it. A second call while
	/// linking shows a notice. It is accepted from GameServerLogin_End or SelectLogin_End, and any
	/// failure restarts the game.
	/// </summary>
	public void Call_GuestToHiveLogin()
	{
		Log("Call_GuestToHiveLogin()");

		if (!useHive)
		{
			return;
		}

		if (hive_loginType != ProtoDefine.GameProtocol.LoginType.LoginType_Guest)
		{
			return;
		}

		if (curState == HiveState.GuestToHiveLogin_Ing)
		{
			Msgbox_Notify("ui_account_switch_process", "ui_account_switch_process_desc");
			return;
		}

		if (curState != HiveState.GameServerLogin_End && curState != HiveState.SelectLogin_End)
		{
			string msg = GetStateErrorMsg("hive guest to hive login call", HiveState.GuestToHiveLogin_Try);
			Msgbox_Restart("msgbox_linked_account_title", "msgbox_linked_account_fail_desc", msg);
			return;
		}

		ChangeState(HiveState.GuestToHiveLogin_Try);
		C2SModule.Error e;
		if (!C2SModule.Sns.Login(null, out e, Back_GuestToHiveLogin))
		{
			string msg = GetErrorMsg("guest to hive login error", e);
			Msgbox_Restart("msgbox_linked_account_title", "msgbox_linked_account_fail_desc", msg);
			return;
		}
		ChangeState(HiveState.GuestToHiveLogin_Ing);
	}

	/// <summary>
	/// After linking, the state returns to the idle logged-in state.
	/// </summary>
	private void Back_GuestToHiveLogin(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_GuestToHiveLogin()");

		if (error != null)
		{
			string msg = GetErrorMsg("guest to hive login back error", error);
			Msgbox_Restart("msgbox_linked_account_title", "msgbox_linked_account_fail_desc", msg);
			return;
		}

		if (curState != HiveState.GuestToHiveLogin_Try && curState != HiveState.GuestToHiveLogin_Ing)
		{
			string msg = GetStateErrorMsg("guest to hive login back", HiveState.GuestToHiveLogin_End);
			Msgbox_Restart("msgbox_linked_account_title", "msgbox_linked_account_fail_desc", msg);
			return;
		}

		// The linked account replaces vid, uid, token and type, so hive_loginType is no longer
		// guest and IsAbleHiveLogout becomes true.
		SetHiveAccountInfo(ToLoginType(GetParamString(arg, "authType")), GetParamString(arg, "vid"), GetParamString(arg, "uid"), GetParamString(arg, "sessionToken"));
		UpdateLastLoginType();

		// Both steps are recorded: listeners and statelog see GuestToHiveLogin_End, then
		// GameServerLogin_End.
		ChangeState(HiveState.GuestToHiveLogin_End);
		ChangeState(HiveState.GameServerLogin_End);
	}

	private void SetHiveAccountInfo(ProtoDefine.GameProtocol.LoginType _loginType, string _vid, string _uid, string _sessionToken)
	{
		// 다시 저장해야 함. vid 변경(hive login).
		SetLoginInfo(_loginType, _vid, _uid, _sessionToken);
	}
	
	/// <summary>
	/// isFacebookLogin is cleared before any check, so its listeners hear false even when the
	/// logout is skipped for a guest or refused. The SDK answer goes through ResultDelegate to
	/// Back_Logout.
	/// </summary>
	public void Call_Logout()
	{
		Log("Call_Logout()");

		isFacebookLogin = false;

		if (!useHive)
		{
			return;
		}

		if (!IsAbleHiveLogout())
		{
			return;
		}

		if (curState != HiveState.GameServerLogin_End)
		{
			string msg = GetStateErrorMsg("hive logout call", HiveState.Logout_Try);
			Msgbox_Restart("msgbox_title_logout_error", "msgbox_hive_logout_error", msg);
			return;
		}

		ChangeState(HiveState.Logout_Try);

		C2SModule.Error e;
		if (!C2SModule.Sns.Logout(null, out e))
		{
			string msg = GetErrorMsg("error hive logout", e);
			Msgbox_Restart("msgbox_title_logout_error", "msgbox_hive_logout_error", msg);
			return;
		}

		ChangeState(HiveState.Logout_Ing);
	}

	/// <summary>
	/// A logout restarts the game from Start. restartForLogout keeps the device and Google player
	/// fields through the ClearHiveInfo here.
	/// </summary>
	private void Back_Logout(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_Logout()");

		if (!useHive)
		{
			return;
		}

		if (error != null)
		{
			string msg = GetErrorMsg("hive logout back error", error);
			Msgbox_Restart("msgbox_title_logout_error", "msgbox_hive_logout_error", msg);
			return;
		}

		if (curState != HiveState.Logout_Try && curState != HiveState.Logout_Ing)
		{
			string msg = GetStateErrorMsg("hive logout back", HiveState.Logout_End);
			Msgbox_Restart("msgbox_title_logout_error", "msgbox_hive_logout_error", msg);
			return;
		}

		ChangeState(HiveState.Logout_End);

		restartForLogout = true;
		ClearHiveInfo();
		// ClearHiveInfo has already set Start, the state Call_InitializeSDK requires after the
		// restart.
		LoadScene.GotoRestart();
	}



	/// <summary>
	/// Reads the state from the SDK at once; a change raises eventChangedOfferwallState.
	/// </summary>
	public void GetOfferwallState()
	{
		Log("GetOfferwallState()");

		if (!useHive)
		{
			return;
		}

		offerwallState = C2SModule.Promotion.GetOfferwallState();
	}

	/// <summary>
	/// Opens a forced more-games view; a refused call is only logged.
	/// </summary>
	public void QuitGameShowMoreGames()
	{
		if (!useHive)
		{
			return;
		}

        Log("QuitGameShowMoreGames()");

        C2SModule.Parameter arg = new C2SModule.Parameter();
        arg["type"] = "moreGames";
        arg["forced"] = true;
        arg["additionalInfo"] = GetAdditianalInfo();

        C2SModule.Error error;
        if (!C2SModule.Promotion.Show(arg, out error))
        {
            string msg = GetErrorMsg("Quit game show more games error", error);
        }
	}

	/// <summary>
	/// Returns whether the SDK accepted the banner call, not whether a banner was shown; the
	/// outcome comes back through Back_PromotionShow.
	/// </summary>
	public bool Show_FullBanner()
	{
		Log("Show_FullBanner()");

		if (!useHive)
		{
			// not console error.
			return false;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["type"] = "fullBanner";
		arg["additionalInfo"] = GetAdditianalInfo();

		C2SModule.Error error;
		if (!C2SModule.Promotion.Show(arg, out error))
		{
			string msg = GetErrorMsg("Full banner error", error);
			return false;
		}

		return true;
	}

	public void Show_Mercury(bool isNotice = true)
	{
		Log("Show_Mercury()");

		if (!useHive)
		{
			return;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["type"] = isNotice ? "notice" : "event";
		arg["forced"] = true;
		arg["additionalInfo"] = GetAdditianalInfo();

		C2SModule.Error error;
		if (!C2SModule.Promotion.Show(arg, out error))
		{
			string msg = GetErrorMsg("mercury error", error);
		}
	}

	public void Show_Offerwall()
	{
		Log("Show_Offerwall()");

		if (!useHive)
		{
			return;
		}

        // With any other offerwall state the call does nothing.
        if (offerwallState == OFFERWALL_STATE_ACTIVATION)
        {
            C2SModule.Parameter arg = new C2SModule.Parameter();
            arg["type"] = "offerwall";
            arg["additionalInfo"] = GetAdditianalInfo();

            C2SModule.Error error;
            if (!C2SModule.Promotion.Show(arg, out error))
            {
                string msg = GetErrorMsg("offerwall error", error);
            }
        }
	}

	public void Show_NoticeOnly()
	{
		Log("Show_NoticeOnly()");

		if (!useHive)
		{
			return;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["type"] = "noticeOnly";
		arg["additionalInfo"] = GetAdditianalInfo();

		C2SModule.Error error;
		if (!C2SModule.Promotion.Show(arg, out error))
		{
			string msg = GetErrorMsg("noticeOnly error", error);
		}
	}

	public void Show_CustomWebview(int viewID)
	{
		Log("Show_CustomWebview()");

		if (!useHive)
		{
			return;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["type"] = "customWebview";
		arg["viewId"] = viewID;
		arg["additionalInfo"] = GetAdditianalInfo();

		C2SModule.Error error;
		if (!C2SModule.Promotion.Show(arg, out error))
		{
			string msg = GetErrorMsg("customWebview error", error);
		}
	}

	/// <summary>
	/// hive에서 Review 팝업 호출하는 함수
	/// </summary>
	public void Show_Review()
	{
		Log("Show_Review()");

		if (!useHive)
		{
			return;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["type"] = "review";
		arg["additionalInfo"] = GetAdditianalInfo();

		C2SModule.Error error;
		if (!C2SModule.Promotion.Show(arg, out error))
		{
			string msg = GetErrorMsg("review error", error);
			Debug.LogFormat("arg : {0}, error : {1}", arg, error);
		}
	}

	/// <summary>
	/// Only logs the promotion event: view events log their viewId and data, badge events their
	/// badgeType, and other types are ignored.
	/// </summary>
	private void Back_PromotionInfo(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_PromotionInfo()");

		if (!useHive)
		{
			return;
		}

		if (error != null)
		{
			string msg = GetErrorMsg("hive PromotionInfo error", error);
			return;
		}

		string eventType = GetParamString(arg, "type");
		if (string.IsNullOrEmpty(eventType))
		{
			string msg = GetErrorMsg("hive PromotionInfo empty type", error);
			return;
		}

		if (eventType.Equals("view"))
		{
			object viewId = arg["viewId"];
			string data = arg["data"] as string;

			Log("0 api Promotion_Show type => " + eventType);
			Log("0 api Promotion_Show viewId => " + viewId);
			Log("0 api Promotion_Show data => " + data);
		}
		else if (eventType.Equals("badge"))
		{
			object viewId = eventType;
			string badgeType = arg["badgeType"] as string;

			Log("1 api Promotion_Show type => " + eventType);
			Log("1 api Promotion_Show viewId => " + viewId);
			Log("1 api Promotion_Show badgeType => " + badgeType);
		}
	}

	/// <summary>
	/// Handles the answer to every promotion view. An error closes a running full-banner step and
	/// reports it. A finishApp of -1 quits the game and skips the rest. An offerwallState value
	/// updates the offerwall state, and a fullBanner answer closes the banner step.
	/// </summary>
	private void Back_PromotionShow(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_PromotionShow()");

		if (!useHive)
		{
			return;
		}

		if (error != null)
		{
			string msg = GetErrorMsg("hive PromotionShow error", error);
			if (curState == HiveState.LoginFullBanner_Try || curState == HiveState.LoginFullBanner_Ing)
			{
				string logmsg = string.Format("full banner error. curState='{0}', err='{1}'", curState, msg);
				ExceptionHandler.Instance.SendLog(logmsg);
			}
			TryFullBannerStateFinish();
			return;
		}

		string finishApp = GetParamString(arg, "finishApp");
		if (!string.IsNullOrEmpty(finishApp))
		{
			Log("finishApp = {0}", finishApp);
			// int.Parse throws FormatException on a value that is not a whole number.
			int intVal = int.Parse(finishApp);
			if (intVal == -1)
			{
				// 게임 종료.
				GameMgr.TryQuit();
				return;
			}
		}

		string status = GetParamString(arg, "offerwallState");
		if (!string.IsNullOrEmpty(status))
		{
			// long.Parse also throws on text that is not a number; the setter raises
			// eventChangedOfferwallState only on a change.
			offerwallState = long.Parse(status);
		}

		string type = GetParamString(arg, "type");
		if (!string.IsNullOrEmpty(type))
		{
			switch (type)
			{
				case "fullBanner":
				{
					TryFullBannerStateFinish();
					break;
				}
			}
		}
	}
	#endregion

	#region SNS

	public void ShowSocial_Home()
	{
		ShowSnsShow("home");
	}

	public void ShowSocial_User()
	{
		ShowSnsShow("user");
	}

	public void ShowSocial_Cafe()
	{
		ShowSnsShow("cafe");
	}

	public void ShowSocial_MoreGame()
	{
		ShowSnsShow("game");
	}

	public void ShowSocial_ProfileImage()
	{
		ShowSnsShow("edit/profile/picture");
	}

	public void ShowSocial_FindFriends()
	{
		ShowSnsShow("find_friends");
	}

	public void ShowSocial_Inquiry()
	{
		ShowSnsShow("inquiry");
	}

	/// <summary>
	/// Opens an SNS page by its type string; a refused call is only logged.
	/// </summary>
	private void ShowSnsShow(string type)
	{
		Log("ShowSnsShow()");

		if (!useHive)
		{
			return;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["type"] = type;

		C2SModule.Error error;
		if (!C2SModule.Sns.Show(arg, out error))
		{
			string msg = string.Format("Sns view error {0}", type);
			msg = GetErrorMsg(msg, error);
		}
	}

	/// <summary>
	/// After a social show answer, asks the SDK for the Facebook session so that isFacebookLogin
	/// follows it.
	/// </summary>
	private void Back_SenShow(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_SenShow()");

		if (!useHive)
		{
			return;
		}

		Call_IsFaceBookLogin();
	}

	public void ShowSocial_terms()
	{
		Log("ShowSocial_terms()");

		if (!useHive)
		{
			return;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["type"] = "terms";

		C2SModule.Error error;
		if (!C2SModule.Social.Show(arg, out error))
		{
			string msg = GetErrorMsg("Social view error. terms", error);
		}
	}

	/// <summary>
	/// The answer arrives as SNS_SESSION in ResultDelegate and is handled by Back_SnsSession.
	/// </summary>
	public void Call_IsFaceBookLogin()
	{
		Log("Call_IsFaceBookLogin()");

		if (!useHive)
		{
			return;
		}

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["service"] = "facebook";

		C2SModule.Error error;
		if (!C2SModule.Sns.Session(arg, out error))
		{
			string msg = GetErrorMsg("Sns Session error. Call_IsFaceBookLogin", error);
		}
	}

	private void Back_SnsSession(C2SModule.Parameter arg, C2SModule.Error error)
	{
		Log("Back_SnsSession()");

		if (!useHive)
		{
			return;
		}

		if (error != null)
		{
			string msg = GetErrorMsg("Sns Session error. Back_SnsSession", error);
			return;
		}

		// Reset to false first, so an answer without isAuthorized leaves it false. If it was true
		// and stays true, listeners hear false and then true.
		isFacebookLogin = false;
		if (arg.ContainsKey("isAuthorized"))
		{
			isFacebookLogin = GetParamBool(arg, "isAuthorized", false);
			Debug.LogFormat("facebook login = {0}", isFacebookLogin.ToString());
		}
	}
#endregion

#region Event

	/// <summary>
	/// Switches three tracker keys, two on and one off. None of the tracker calls check useHive.
	/// </summary>
	private void Call_TrackerSetting()
	{
		Log("Call_TrackerSettingActivating()");

		C2SModule.Error error;
		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["MAT"] = true;
		arg["Adjust"] = false;
		arg["Partytrack"] = true;

		if (!C2SModule.Tracker.SetEnable(arg, out error))
		{
			string msg = GetErrorMsg("tracker setting", error);
		}
	}

	private void Call_TrackerNormalEvent(string eventName)
	{
		Log("Call_TrackerNormalEvent()");

		C2SModule.Parameter arg = new C2SModule.Parameter();
		arg["event"] = eventName;

		SendTrackerEvent(arg);
	}

	/// <summary>
	/// Sends a revenue event: revenue holds the given title, description, currency and price, with
	/// itemCount fixed at 1.
	/// </summary>
	public void Call_TrackerEvent(string eventName, string title, string description, string currency, string price)
	{
		Log("Call_TrackerNormalEvent()");

		C2SModule.Parameter arg = new C2SModule.Parameter();
		Dictionary<string, object> revenue = new Dictionary<string, object>();
		revenue["title"] = title;
		revenue["description"] = description;
		revenue["currency"] = currency;
		revenue["price"] = price;
		revenue["itemCount"] = 1;

		arg["event"] = eventName;
		arg["revenue"] = revenue;

		SendTrackerEvent(arg);
	}

	private void SendTrackerEvent(C2SModule.Parameter arg)
	{
		Log("SendTrackerEvent()");

		C2SModule.Error error;
		if (!C2SModule.Tracker.SendEvent(arg, out error))
		{
			string msg = GetErrorMsg("tracker send event", error);
		}
	}

	public void Call_TrackerEvent_TutorialComplete()
	{
		Call_TrackerNormalEvent("TutorialComplete");
	}

#endregion

#region state update
	/// <summary>
	/// Fetches profile data for the signed-in vid right after login, and restarts the game from any
	/// state other than AutoLogin_End. Whether the SDK refuses the call or answers, the chain ends
	/// at HiveUserInfo_End and continues with the coupon step, so a failed lookup does not block
	/// sign-in.
	/// </summary>
	public void Call_HiveUserInfo(string _hiveid)
	{
		if (!useHive)
		{
			return;
		}

		Log("Call_HiveUserInfo()");

		if (curState != HiveState.AutoLogin_End /*authlogin complete session*/)
		{
			string msg = GetStateErrorMsg("Call_HiveUserInfo", HiveState.HiveUserInfo_Try);
			Msgbox_Restart("msgbox_title_login_error", "msgbox_hive_login_error", msg);
			return;
		}

		C2SModule.Parameter param = new C2SModule.Parameter();
		// vid는 배열이 올 수 있음.
		List<string> _param_vid = new List<string>();
		_param_vid.Add(_hiveid);
		// vid is sent as a one-element list.
		param["vid"] = _param_vid;

		// These direct assignments raise the state event but add nothing to statelog.
		curState = HiveState.HiveUserInfo_Try;
		C2SModule.Error e;
		if (!C2SModule.Sns.User(param, out e, Back_HiveUserInfo))
		{
			string msg = GetErrorMsg("Call_HiveUserInfo", e);
			curState = HiveState.HiveUserInfo_End;
			Call_RequestCoupon();
		}
		else
		{
			curState = HiveState.HiveUserInfo_Ing;
		}
	}

	/// <summary>
	/// Each path calls Call_RequestCoupon exactly once, so the coupon and banner steps always
	/// follow.
	/// </summary>
	private void Back_HiveUserInfo(C2SModule.Parameter parameter, C2SModule.Error error)
	{
		Log("Back_HiveUserInfo()");

		curState = HiveState.HiveUserInfo_End;

		if (error != null)
		{
			string msg = GetErrorMsg("Back_HiveUserInfo", error);
			Call_RequestCoupon();
		}
		else if (parameter == null)
		{
			LogError("Back_HiveUserInfo parameter is null");
			Call_RequestCoupon();
		}
		else if (!parameter.ContainsKey("list"))
		{
			LogError("Back_HiveUserInfo not contain key 'list'");
			Call_RequestCoupon();

		}
		else
		{
			List<object> list = parameter["list"] as List<object>;
			if (list != null)
			{
				foreach (Dictionary<string, object> item in list)
				{
					// When several entries carry nickName, the last one wins; a list with none
					// leaves hive_nickname as it was.
					if (item.ContainsKey("nickName"))
					{
						hive_nickname = GetParamString(item, "nickName");
					}
				}
			}
			Call_RequestCoupon();
		}
	}

#endregion
}
