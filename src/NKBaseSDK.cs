/*
 * Wraps a native game-account SDK behind static calls the game makes for login, account switching,
 * payment, role reporting and activity lifecycle events. NKBaseSDK is the entry point. Most of its
 * calls forward unconditionally to NKBaseSDKForAndroid, which drives a Java singleton through JNI,
 * and the Java side reports back by calling methods on NKListener. NKBaseSDK also holds the
 * session state shared by the game: a login flag, uuid and token, which SetNKLoginData sets
 * together and NKLogout clears together. NKBaseSDKForIOS binds functions linked into the app's
 * native binary, and LoginInfo and PayInfo are plain public-field data holders.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class NKBaseSDK
{
    private static bool _isLogin = false;

    private static string uuid = string.Empty;

    private static string token = string.Empty;

    public static int ProductID { get; private set; }

    public static PayInfo PayInfo { get ; private set ;}

    /// <summary>
    /// Any id of zero or below is stored as 0: for example, -5 becomes 0 while 12 stays 12.
    /// </summary>
    public static void SetProductID(int _id)
    {
        ProductID = _id > 0 ? _id : 0;
    }

    public static void SetPayinfo(PayInfo _payInfo)
    {
        PayInfo = _payInfo;
    }

    /// <summary>
    /// login writes these before it forwards to the SDK, so they hold the requested line even if
    /// the SDK call that follows throws.
    /// </summary>
    public static string severID;
    public static string severName;

    /// <summary>
    /// This must run before any other Android call, because it creates the Java singleton that
    /// NKBaseSDKForAndroid.baseSDK refers to.
    /// </summary>
    public static void init(AndroidJavaObject activity,  string gameID, string gameName, bool isLandscape,NKListener listener)
    {
        NKBaseSDKForAndroid.init(activity, gameID, gameName, isLandscape, listener);
    }

    public static void login(string lineID, string lineName)
    {
        severID = lineID;
        severName = lineName;
        NKBaseSDKForAndroid.login(lineID, lineName);
    }

    public static void switchAccount(string lineID, string lineName)
    {
        NKBaseSDKForAndroid.switchAccount(lineID, lineName);
    }

    public static void pay(int amount, int exchangeRatio, string moneyName, string extra, string productId, string productName)
    {
        NKBaseSDKForAndroid.pay(amount, exchangeRatio, moneyName, extra, productId, productName);
    }

    public static void selectLine(string lineID, string lineName)
    {
        NKBaseSDKForAndroid.selectLine(lineID, lineName);
    }

    /// <summary>
    /// Off Android there is no SDK to log out of: the session ends here as the SDK's logout
    /// callback (NKListener.onLogout) ends it.
    /// </summary>
    public static void logout()
    {
        // Returning here keeps the call below from running: NKBaseSDKForAndroid.logout needs the
        // Java singleton that only init creates on Android.
        if (Application.platform != RuntimePlatform.Android)
        {
            NKLogout();
            LoadScene.GotoRestart();
            return;
        }
        // Nothing is cleared at this point. The session stays active until the SDK calls
        // NKListener.onLogout with errorCode 0.
        NKBaseSDKForAndroid.logout();
    }

    public static void userCenter()
    {
        NKBaseSDKForAndroid.userCenter();
    }

    public static void quit()
    {
        NKBaseSDKForAndroid.quit();
    }
    
    public static bool hasQuitPanel()
    {
         return NKBaseSDKForAndroid.hasQuitPanel();
    }

    public static int getPlatformID()
    {
        return NKBaseSDKForAndroid.getPlatformID();
       
    }
    
    public static string getVersion()
    {
        return  NKBaseSDKForAndroid.getVersion();
       
    }

    public static bool hasUserCenter()
    {
        return NKBaseSDKForAndroid.hasUserCenter();
    }

    public static void createRole(string roleID, string roleName, string roleLevel, string lineID, string lineName, string guildName, long roleCT)
    {
        NKBaseSDKForAndroid.createRole(roleID, roleName, roleLevel, lineID, lineName, guildName, roleCT);
    }

    public static void roleLoggedIn(string roleID, string roleName, string roleLevel, string lineID, string lineName, string guildName, long roleCT)
    {
        NKBaseSDKForAndroid.roleLoggedIn(roleID, roleName, roleLevel, lineID, lineName, guildName, roleCT);
    }

    public static void roleLevelup(string roleID, string roleName, string roleLevel, string lineID, string lineName, string guildName, long roleCT)
    {
        NKBaseSDKForAndroid.roleLevelup(roleID, roleName, roleLevel, lineID, lineName, guildName, roleCT);
    }

    public static void onCreate()
    {
        NKBaseSDKForAndroid.onCreate();
    }

    public static void onStart()
    {
       NKBaseSDKForAndroid.onStart();
    }

    public static void onResume()
    {
        NKBaseSDKForAndroid.onResume();
    }

    public static void onPause()
    {
        NKBaseSDKForAndroid.onPause();
    }

    public static void onStop()
    {
        NKBaseSDKForAndroid.onStop();
    }

    public static void onNewIntent()
    {
        NKBaseSDKForAndroid.onNewIntent();
    }

    public static void onActivityResult()
    {
        NKBaseSDKForAndroid.onActivityResult();
    }

	public static bool isLogin
	{
		get { return _isLogin; }
	}
	
	public static string NK_UUID
	{
		get { return uuid; }
	}
	
	public static string NK_TOKEN
	{
		get { return token; }
	}
	
	/// <summary>
	/// The flag and both credentials change together, here and in NKLogout, so isLogin, NK_UUID and
	/// NK_TOKEN describe one session.
	/// </summary>
	public static void SetNKLoginData(string _uuid, string _token)
	{
		_isLogin = true;
		uuid = _uuid;
		token = _token;
	}
	
	/// <summary>
	/// Returns to the startup state: the flag is false and uuid and token are empty.
	/// </summary>
	public static void NKLogout()
	{
		_isLogin = false;
		uuid = string.Empty;
		token = string.Empty;
	}
    // 获取相对于1970.1.1,00:00:00.000,的时间 Tick , (长度:19位1个tick,1微秒 = 10 tick,毫秒（long）长度13位)

    public static long GetUnixTimestamp()
    {
        System.DateTime dt1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The subtraction yields a TimeSpan whose Ticks are 100-nanosecond units, not seconds or
        // milliseconds. For example, one second past the epoch gives 10,000,000, and dividing by
        // 10,000 gives milliseconds.
        return (System.DateTime.UtcNow - dt1970).Ticks;
    }

    /// <summary>
    /// LineID and LineName both return the same constant. They do not reflect the line that login
    /// records in severID and severName.
    /// </summary>
    public static string LineID
    {
        get
        {
            return "bt3";
        }
    }

    public static string LineName
    {
        get
        {
            return "bt3";
        }
    }

}


public class NKBaseSDKForAndroid 
{
	/// <summary>
	/// NKBaseSDK holds the Java class and baseSDK the instance that getInstance returns. Both stay
	/// null until init runs, so any other method here throws NullReferenceException if it is called
	/// first.
	/// </summary>
	public static AndroidJavaClass NKBaseSDK;
	public static AndroidJavaObject baseSDK;
    /// <summary>
    /// Every pay call replaces this object, so it only ever holds the most recent request.
    /// </summary>
    public static AndroidJavaObject payInfo;

	 public static void init(AndroidJavaObject activity,string gameID, string gameName, bool isLandscape , NKListener listener)
	{
        NKBaseSDK = new AndroidJavaClass("com.nkgame.NKBaseSDK");
        // createInstance must come before getInstance. The instance's init then receives the
        // listener proxy that carries callbacks back into C#.
        NKBaseSDK.CallStatic("createInstance", activity);
        baseSDK = NKBaseSDK.CallStatic<AndroidJavaObject>("getInstance");
        baseSDK.Call("init", activity, gameID, gameName, isLandscape, listener);
	}

    public static void login(string lineID, string lineName)
    {
        Debug.Log("baseSDK:  " + baseSDK);

        baseSDK.Call("login", lineID, lineName);
    }
	
	public static void logout()
    {
        baseSDK.Call("logout");
    }
    
    public static void selectLine(string lineID, string lineName)
    {
        baseSDK.Call("selectLine");
    }

    public static void pay(int amount, int exchangeRatio, string moneyName, string extra, string productId , string productName)
    {
        // A fresh Java object is created, and each field is set through its setter before the
        // object is handed to the SDK, so the Java pay call sees a complete request.
        payInfo = new AndroidJavaObject("com.nkgame.NKPayInfo");
        payInfo.Call("setAmount", amount);
        payInfo.Call("setExchangeRatio", exchangeRatio);
        payInfo.Call("setMoneyName", moneyName);
        payInfo.Call("setExtra", extra);
        payInfo.Call("setProductId",productId);
        payInfo.Call("setProductName", productName);
        
		baseSDK.Call("pay",payInfo);
    }

    public static void userCenter()
    {
       baseSDK.Call("userCenter"); 
    }

    public static void switchAccount(string lineId , string lineName)
    {
        baseSDK.Call("switchAccount", lineId, lineName);
    }

    public static void quit()
    {
        baseSDK.Call<bool>("quit");
    }
    
    public static bool hasQuitPanel()
    {
        return baseSDK.Call<bool>("hasQuitPanel");
    }

    public static int getPlatformID()
    {
        return baseSDK.Call<int>("getPlatformID");

    }

    public static string getVersion()
    {
        return baseSDK.Call<string>("getVersion");

    }

    public static bool hasUserCenter()
    {
        return baseSDK.Call<bool>("hasUserCenter");
    }

    public static void createRole(string roleID, string roleName, string roleLevel, string lineID, string lineName, string guildName, long roleCT)
    {
        baseSDK.Call("createRole", roleID, roleName, roleLevel, lineID, lineName, guildName, roleCT);
    }

    public static void roleLoggedIn(string roleID, string roleName, string roleLevel, string lineID, string lineName, string guildName, long roleCT)
    {
        baseSDK.Call("roleLoggedIn", roleID, roleName, roleLevel, lineID, lineName, guildName, roleCT);
    }

    public static void roleLevelup(string roleID, string roleName, string roleLevel, string lineID, string lineName, string guildName, long roleCT)
    {
        baseSDK.Call("roleLevelup", roleID, roleName, roleLevel, lineID, lineName, guildName, roleCT);
    }

    public static void enterGame()
    {
        baseSDK.Call("enterGame");
    }

    public static void onCreate()
    {
        baseSDK.Call("onCreate");
    }

    public static void onStart()
    {
        baseSDK.Call("onStart");
    }

    public static void onResume()
    {
        baseSDK.Call("onResume");
    }

    public static void onPause()
    {
        baseSDK.Call("onPause");
    }

    public static void onStop()
    {
        baseSDK.Call("onStop");
    }

    public static void onNewIntent()
    {
        baseSDK.Call("onNewIntent");
    }

    public static void onActivityResult()
    {
        baseSDK.Call("onActivityResult");
    }
}

/// <summary>
/// DllImport with "__Internal" resolves these functions from the app's own statically linked native
/// code instead of from a separate library. getVersion, getPlatformID and logout call them
/// directly.
/// </summary>
public class NKBaseSDKForIOS
{
    public delegate void LoginInitDelegate(int erroCode, string json);
    public delegate void LoginDelegate(int erroCode, string json);
    public delegate void LogoutDelegate(int erroCode, string json);
    public delegate void OnPayDelegate(int erroCode, string json);

    [DllImport("__Internal")]
    private static extern void c_initWithGameID(string gameID, string gameName, bool isLandscape, LoginInitDelegate callback1, LoginDelegate callback2, LogoutDelegate callback3,OnPayDelegate callback4);
    [DllImport("__Internal")]
    private static extern void c_login();
    [DllImport("__Internal")]
    private static extern void c_switchAccount();
    [DllImport("__Internal")]
    private static extern void c_selectLine(string lineId, string lineName);
    [DllImport("__Internal")]
    private static extern void c_nkPay(string productName, string productId, int amout, int exchange, string extra);
    
    [DllImport("__Internal")]
    private static extern string c_getVersion();
    
    [DllImport("__Internal")]
    private static extern int c_getPlatformID();
    
    
    [DllImport("__Internal")]
    private static extern void c_logout();
    
    static LoginInitDelegate loginInitDelegate = null;
    
    public static string getVersion() {
        
        return c_getVersion();
    }
    
    public static int getPlatformID() {
        
        return c_getPlatformID();
    }
    
    public static void logout()
    {
        c_logout();
    }
    
    public static void login() {
        
        Debug.Log("login");
    }
    
    public static void selectLine(string lineId , string lineName)
    {
        Debug.Log("NKLoginSDKScript-selectLine");
    }
    
    public static void switchAccount()
    {
        
        Debug.Log("NKLoginSDKScript-switchAccount");
    }
    
    
    public static void initWithGameID(string gameID, string gameName, bool isLandscape) {
        
        Debug.Log("NKLoginSDKScript-initWithGameID");
    }
    
    public static void onPay(string productName, string productId, int amout, int exchange, string extra) {
        
        Debug.Log("NKLoginSDKScript-onPay");
    }
    
    
    
    /// <summary>
    /// The attribute ties each static method to its delegate type, so native code can call back
    /// into it when the code runs ahead-of-time compiled, as on iOS.
    /// </summary>
    [AOT.MonoPInvokeCallback(typeof(LoginInitDelegate))]
    private static void LoginInitCallback(int erroCode, string json) {
        
        Debug.Log("LoginInitCallback-success");
        Debug.Log(json);
        if (loginInitDelegate != null) {
            Debug.Log("LoginInitCallback-success in");
        }
    }
    
    [AOT.MonoPInvokeCallback(typeof(LoginDelegate))]
    private static void LoginCallback(int erroCode, string json) {
        
        Debug.Log("LoginCallback-success");
        Debug.Log(json);
    }
    
    [AOT.MonoPInvokeCallback(typeof(LogoutDelegate))]
    private static void LogoutCallback(int erroCode, string json) {
        
        Debug.Log("LogoutCallback-success");
        Debug.Log(json);
    }
    
    [AOT.MonoPInvokeCallback(typeof(OnPayDelegate))]
    private static void OnPayCallback(int erroCode, string json) {
        
        Debug.Log("OnPayCallback-success");
        Debug.Log(json);
    }
    
}

public class LoginInfo
{
	public string result;
	public string uuid;
	public string token;
	public string extra;
    
    /// <summary>
    /// Parses extra as JSON and joins uuid and loginType with an underscore. For example, {uuid:
    /// a1, loginType: guest} gives a1_guest. A missing field formats as empty, so a document with
    /// only loginType guest gives _guest. A null parse result returns null.
    /// </summary>
    public string GetExtraInfo()
    {
        ExtraInfo extraInfo = JsonUtility.FromJson<ExtraInfo>(extra);
        if (extraInfo != null)
        {
            return string.Format("{0}_{1}",extraInfo.uuid , extraInfo.loginType);
        }
       return null;
    }

    public class ExtraInfo
    {
        public string uuid;
        public string loginType;
    }
}

/// <summary>
/// Holds a purchase's result code and order id, and is stored through NKBaseSDK.SetPayinfo.
/// </summary>
public class PayInfo
{
    public int result;
    public string orderID;
}

/// <summary>
/// Implements the Java interface named in the constructor. The Java SDK invokes these methods by
/// name, so their names and parameter lists must match that interface.
/// </summary>
public class NKListener : AndroidJavaProxy
{
	internal NKListener():base("com.nkgame.NKListener")
	{
	}

    public void onInit(int errorCode, AndroidJavaObject json)
    {
        if (errorCode == 0)
        {
           
        }
    }

    public void onLogout(int errorCode, AndroidJavaObject json)
    {
        // Only a success code ends the session and restarts the game. Any other code leaves the
        // login state unchanged.
        if(errorCode == 0)
        {
            NKBaseSDK.NKLogout();
            LoadScene.GotoRestart();
        }
    }
    
    public void onQuit(int errorCode, AndroidJavaObject json)
   {
   }
}
