/*
 * Resolves which game server the client talks to and builds the URLs it uses for authentication
 * and for the script-version check. Server addresses are registered by name or by type through
 * AddGameServer. InitDefaultAuthServer then picks the current type and name from the last choice
 * saved in player storage. Without a saved choice, the type comes from the country code or system
 * language and the name from a hard-coded default. Fixed overrides set through SetFixedGameServer
 * take precedence over both the saved and the default choices. The properties resolve the final
 * name at each read, so registration and selection can change between calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class GameServer
{
    /// <summary>
    /// Each OLD/new pair names an older and a current PlayerPrefs slot. In this class only the name
    /// pair is used, by SetLastGameServer(string) and LoadLastGameServerName.
    /// </summary>
    public const string OLD_LAST_GAME_SERVER_KEY = "default_auth_server";
    public const string LAST_GAME_SERVER_KEY     = "last_game_server";
    public const string OLD_LAST_GAME_SERVER_NAME= "defualt_auth_server_name";
    public const string LAST_GAME_SERVER_NAME    = "last_game_server_name"; 
    
    /// <summary>
    /// Suffixes appended to the registered base address of the current server to form the auth and
    /// version-check URLs.
    /// </summary>
    private const string AUTH_APPEND          = "/proto";
    private const string MDB_CHECK_APPEND     = "/versioninfo?platform=";

    /// <summary>
    /// Only ServiceType.Live makes IsFormalService true, and through it the choice of
    /// DEFAULT_GAME_SERVER_TYPE.
    /// </summary>
    static public ServiceType serviceType = ServiceType.None;

    /// <summary>
    /// Type-keyed addresses filled by AddGameServer(GameServerType, string); curBaseAddress reads
    /// the name-keyed dictionary, not this one.
    /// </summary>
    private static readonly Dictionary<GameServerType, string> _gameServerAddressDic = new Dictionary<GameServerType, string>();
    private static GameServerType _curGameServerType = GameServerType.Unknown;
    /// <summary>
    /// A value other than Unknown overrides the computed type for every read of curGameServerType.
    /// </summary>
    private static GameServerType _fixedGameServerType = GameServerType.Unknown;
    public static GameServerType curGameServerType
    {
        get
        {
            // The fixed override wins; otherwise the type chosen by InitDefaultAuthServer or
            // HasLastSelectedGameServer is returned.
            if (_fixedGameServerType != GameServerType.Unknown)
                return _fixedGameServerType;            
            return _curGameServerType;
        }
    }

    static string _countryCode = string.Empty;
    static string[] _tempServerList = 
    {
        "Dev",
    };

    #region game server list
    static List<string> _server_list_names = new List<string>();
    /// <summary>
    /// Name-keyed base addresses; curBaseAddress looks the resolved server name up here.
    /// </summary>
    static readonly Dictionary<string, string> _gameServerAddress = new Dictionary<string, string>();

    private static string _curGameServerName = string.Empty;
    /// <summary>
    /// A non-empty value overrides both the selected and the default server name.
    /// </summary>
    private static string _fixedGameServerName = string.Empty;

    public static string curGameServerName 
    {
        get
        {
            // Precedence is fixed name, then the name picked by InitDefaultAuthServer, then
            // GetDefaultGameServerNema, so the result is non-empty as long as that default is.
            if(!(string.IsNullOrEmpty(_fixedGameServerName)))
                return _fixedGameServerName;

            if (string.IsNullOrEmpty(_curGameServerName))
                return GetDefaultGameServerNema();
            return _curGameServerName;
        }
    }


    #endregion

    #region address

    static string curBaseAddress
    {
        get
        {
            string address;
            // An unregistered name yields an empty string rather than throwing, and
            // InitDefaultAuthServer relies on that empty value.
            if (_gameServerAddress.TryGetValue(curGameServerName, out address))
                return address;
            return string.Empty;
        }
    }
    public static string curAuthServerAddress
    {
        get
        {
            // With no registered address this returns just "/proto", so a non-empty result does
            // not prove that a server is known.
            string address = curBaseAddress + AUTH_APPEND;
            return address;
        }
    }
    public static string curScriptVersionCheckAddress
    {
        get
        {
            string address = curBaseAddress + MDB_CHECK_APPEND;
            // For a base address B the result is B + "/versioninfo?platform=1"; the platform value
            // is always the literal 1 here.
            address += 1.ToString();
            return address;
        }
    }
    #endregion

    #region api

    /// <summary>
    /// just condition branch
    /// </summary>
    public static bool IsFormalService 
    {
        get
        {
            if (serviceType == ServiceType.Live)
                return true;
            return false;
        }
    }

    /// <summary>
    /// The live service runs on production servers; every other service type is a test server.
    /// </summary>
    public static bool IsProductionServer()
    {
        return IsFormalService;
    }

    /// <summary>
    /// the gameserver when you started
    /// </summary>
    public static GameServerType DEFAULT_GAME_SERVER_TYPE
    {
        get
        {
            // Used only when neither the country code nor the system language picked a server:
            // Global for Live, Dev for any other service type.
            return IsFormalService ? GameServerType.Global : GameServerType.Dev;
        }
    }
    public static string countryCode
    {
        get
        {
            return _countryCode;
        }
        set
        {
            // Null, empty or unchanged values are ignored, so once a code is set it can be
            // replaced but never cleared.
            if (_countryCode != value && !string.IsNullOrEmpty(value))
            {
                _countryCode = value;
            }
        }
    }

    public static bool IsChinese()
    {
        // A set country code decides alone, so "US" returns false even on a Chinese-language
        // system; the language is checked only while no code is set.
        if (!string.IsNullOrEmpty(_countryCode))
        {
            if (_countryCode.Equals("CN"))
                return true;
        }
        else
        {
            SystemLanguage sys_lang = Application.systemLanguage;
            if (sys_lang == SystemLanguage.Chinese ||
                sys_lang == SystemLanguage.ChineseSimplified ||
                sys_lang == SystemLanguage.ChineseTraditional)
            {
                return true;
            }
        }
        return false;
    }

    #endregion
    /// <summary>
    /// A duplicate type replaces the old address instead of throwing, with a warning in debug
    /// builds only.
    /// </summary>
    public static void AddGameServer(GameServerType _type, string _address)
    {
        if (!_gameServerAddressDic.ContainsKey(_type))
        {
            _gameServerAddressDic.Add(_type, _address);
        }
        else
        {
            if (Application.isDebugBuild)
                Debug.LogWarning(_type.ToString() + " already exists");

            _gameServerAddressDic[_type] = _address;
        }
    }

    /// <summary>
    /// Same overwrite rule for name-keyed addresses; these are the ones curBaseAddress can find.
    /// </summary>
    public static void AddGameServer(string _server, string _address)
    {
        if (!_gameServerAddress.ContainsKey(_server))
        {
            _gameServerAddress.Add(_server, _address);
        }
        else
        {
            if (Application.isDebugBuild)
                Debug.LogWarningFormat("{0} : already exists", _server);
            
            _gameServerAddress[_server] = _address;
        }
    }

    public static void ClearGameServer()
    {
        _gameServerAddressDic.Clear();
        // Clears both address maps but leaves _server_list_names and any selected or fixed server
        // untouched.
        _gameServerAddress.Clear();
    }

    public static void SetFixedGameServer(GameServerType _type)
    {
        // Passing Unknown removes the type override.
        _fixedGameServerType = _type;
        if (_fixedGameServerType != GameServerType.Unknown)
        {
            if (Application.isDebugBuild)
                Debug.Log("Fixed gameServer = " + _fixedGameServerType.ToString());
        }
    }

    public static void SetFixedGameServer(string _server)
    {
        // Stores the value before the check, so an empty name still clears the override; the
        // warning only appears in debug builds.
        _fixedGameServerName = _server;

        if (String.IsNullOrEmpty(_server))
        {
            if (Application.isDebugBuild)
                Debug.LogWarning("Fixed GameServer Error : Null or Empty");
        }
    }

    /// <summary>
    /// Call after the country code is set and the name-keyed addresses are registered, because both
    /// the default type and the final address check depend on them.
    /// </summary>
    public static bool InitDefaultAuthServer()
    {
        // A saved legacy value such as "Korea" passes the first check only because
        // HasLastSelectedGameServer sets Asia as a side effect. The else-if then rejects it, so
        // the Asia value stays.
        if (!HasLastSelectedGameServer())
            _curGameServerType = GetDefaultGameServerType();
        else if (IsValidRealServerType(LoadLastGameServerType()))
            _curGameServerType = LoadLastGameServerType();

        if (!HasLastSelectedGameServerName())
            _curGameServerName = GetDefaultGameServerNema();
        else
            _curGameServerName = LoadLastGameServerName();

        // Returns false when the resolved name has no address registered through
        // AddGameServer(string, string).
        if (string.IsNullOrEmpty(curBaseAddress))
            return false;

        return true;
    }

    #region obsolated
    public static string[] GetAuthServerNames()
    {
        // The array is sized by the int value of End and filled from Dev upward. Any slots below
        // Dev's value stay null.
        string[] eles = new string[(int)GameServerType.End];
        for (GameServerType server = GameServerType.Dev; server < GameServerType.End; ++server)
            eles[(int)server] = server.ToString();
        return eles;
    }

    //remains for refactoring. 
    public static string[] GetAuthServerNameList()
    {
        return _server_list_names.ToArray();
    }

    public static void ClearAuthServerNames() { _server_list_names.Clear(); }
    public static void SetAuthServerNames(string _server_name)
    {
        // Empty names are skipped, but duplicates are appended again.
        if (string.IsNullOrEmpty(_server_name))
            return; 
        _server_list_names.Add(_server_name);
    }
    #endregion obsolated


    private static bool IsValidRealServerType(GameServerType serverType)
    {
        // Only these five types are accepted as a current saved selection; Dev and others are
        // rejected.
        switch (serverType)
        {
            case GameServerType.Global:
            case GameServerType.Global2:
            case GameServerType.Global3:
            case GameServerType.China:
            case GameServerType.Asia:
                return true;
            default:
                break;
        }
        return false;
    }

    public static bool HasLastSelectedGameServer()
    {
        string last_selected_server_type = DataStorage.PlayInfo.LoadLastGameServer(string.Empty);
        if (string.IsNullOrEmpty(last_selected_server_type))
            return false;

        // A stored string that is not a GameServerType name counts as having no selection.
        if (!last_selected_server_type.IsDefinedEnum<GameServerType>())
            return false;

        GameServerType serverType = last_selected_server_type.ParseEnum<GameServerType>(GameServerType.Unknown);

        if (!IsValidRealServerType(serverType))
        {
            // Saved Korea, Japan or GlobalZ selections are redirected to Asia, logged, and
            // reported through ExceptionHandler. This method returns true and also writes
            // _curGameServerType, so calling it changes state.
            if (serverType == GameServerType.Korea || serverType == GameServerType.Japan || serverType == GameServerType.GlobalZ)
            {
                //기존 유저 통합처리입니다.
                string msg = string.Format("[integrate server]. '{0}' => '{1}'", serverType, GameServerType.Asia);
                Debug.Log(msg);
                ExceptionHandler.Instance.SendLog(msg);
                _curGameServerType = GameServerType.Asia;
                return true;
            }
            return false;
        }      
        return true;
    }
    public static bool HasLastSelectedGameServerName()
    {
        // Either PlayerPrefs slot being non-empty counts as a saved name.
        string last_selected_server_name = LoadLastGameServerName();
        if (string.IsNullOrEmpty(last_selected_server_name))
            return false;
        return true;
    }
    public static GameServerType LoadLastGameServerType()
    {
        // Returns Unknown for an empty or unrecognised stored value. Legacy values are returned as
        // they are, without the Asia redirect.
        string last_selected_server_type = DataStorage.PlayInfo.LoadLastGameServer(string.Empty);

        if (string.IsNullOrEmpty(last_selected_server_type))
            return GameServerType.Unknown;

        if (!last_selected_server_type.IsDefinedEnum<GameServerType>())
            return GameServerType.Unknown;

        GameServerType serverType = last_selected_server_type.ParseEnum<GameServerType>(GameServerType.Unknown);
        return serverType;
    }
    public static GameServerType GetDefaultGameServerType()
    {
        // Country code is tried first, then system language, then the service-based default.
        GameServerType net_ip_to_server_type = NetworkIPToGameServer();
        if (net_ip_to_server_type != GameServerType.Unknown)
            return net_ip_to_server_type;
        
        //system localization에 위해서 계산해낸 프로토콜 처리
        GameServerType system_lang_to_server_type = SystemLanguageToGameServer();
        // Every known language maps to some server, so the service-based default is reached only
        // when Unity reports SystemLanguage.Unknown.
        if (system_lang_to_server_type != GameServerType.Unknown)
            return system_lang_to_server_type;
        
        //그 외 default 프로토콜 처리
        return DEFAULT_GAME_SERVER_TYPE;
    }
    public static string GetDefaultGameServerNema()
    {
        return "BT3_1";
    }
    public static void SetLastGameServer(GameServerType _auth_server_type)
    {
        // Stores the enum name, which HasLastSelectedGameServer and LoadLastGameServerType parse
        // back.
        DataStorage.PlayInfo.SaveLastGameServer(_auth_server_type.ToString());
    }

    public static void SetLastGameServer(string _server_name)
    {
        // Both slots get the same value, so either key read by LoadLastGameServerName returns it.
        PlayerPrefs.SetString(OLD_LAST_GAME_SERVER_NAME, _server_name);
        PlayerPrefs.SetString(LAST_GAME_SERVER_NAME, _server_name);
    }

    public static string LoadLastGameServerName()
    {
        // The old slot is read first; it only differs from the new one if something else wrote it.
        string result_from_old_name =  PlayerPrefs.GetString(OLD_LAST_GAME_SERVER_NAME);
        if (!string.IsNullOrEmpty(result_from_old_name))
            return result_from_old_name;

        string result_from_new_name = PlayerPrefs.GetString(LAST_GAME_SERVER_NAME);
        return result_from_new_name;
    }

    private static GameServerType NetworkIPToGameServer()
    {        
        if (string.IsNullOrEmpty(_countryCode))
            return GameServerType.Unknown;
        
        // Any non-empty code gets a server: "CN" gives China, "KR" gives Asia, and an unlisted
        // code such as "DE" gives Global3. So the language fallback never runs once a code is
        // known.
        switch (_countryCode)
        {
            case "CN":
                return GameServerType.China;
            case "KR":
            case "JP":
            case "TW":
            case "HK":
            case "IN":
            case "SG":
            case "AU":
            case "MY":
            case "ID":
            case "VN":
            case "TH":
            	return GameServerType.Asia;
            default:
                return GameServerType.Global3;
        }
    }
        
    private static GameServerType SystemLanguageToGameServer()
    {
        SystemLanguage sys_lang = Application.systemLanguage;
        if (sys_lang == SystemLanguage.Unknown)
            return GameServerType.Unknown;

        // For example, Korean gives Asia and French gives Global3.
        switch (sys_lang)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return GameServerType.China;
            case SystemLanguage.Korean:
            case SystemLanguage.Japanese:
            case SystemLanguage.Vietnamese:
            case SystemLanguage.Thai:
            case SystemLanguage.Indonesian:
                return GameServerType.Asia;
            default:
                return GameServerType.Global3;
        }
    }

}
