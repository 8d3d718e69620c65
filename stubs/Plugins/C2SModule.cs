// Stand-in for C2SModule, the platform SDK module (sign-in, in-app billing, push, promotion, social, tracker)
// that HiveSDKMgr calls. Nothing leaves this machine. As with the SDK, a call returns at once and its answer
// comes on a later frame, through the callback passed in or else the common result delegate.
// Sign-in: a guest account of this device. Billing: nothing is ever paid; a purchase answers "not purchased"
// and a restore answers an empty list. Calls other than Initialize fail until the module is initialized.
using System.Collections.Generic;
using UnityEngine;

public static class C2SModule
{
	public enum Api
	{
		INITIALIZE,
		PROMOTION_SHOW,
		PROMOTION_INFO,
		LOGOUT,
		INAPP_DESC,
		INAPP_DESC_RESTORE,
		INAPP_PURCHASE,
		INAPP_FINISH,
		SOCIAL_SHOW,
		SNS_SESSION,
	}

	public class Error
	{
		public long code;
		public string message;

		public Error(long code, string message)
		{
			this.code = code;
			this.message = message;
		}

		public override string ToString()
		{
			return string.Format("{0}({1})", message, code);
		}
	}

	public class Parameter : Dictionary<string, object>
	{
		public Parameter() { }

		internal Parameter(IDictionary<string, object> copy) : base(copy) { }
	}

	public delegate void ResultDelegate(Api api, Parameter arg, Error error);
	public delegate void Callback(Parameter arg, Error error);

	private const long ERROR_NOT_INITIALIZED = -1;
	private const long ERROR_NOT_PURCHASED = -2;
	private const long OFFERWALL_STATE_DEACTIVATION = -15L;

	private static ResultDelegate _commonResult;
	private static bool _initialized;
	private static readonly string _did = System.Guid.NewGuid().ToString("N");
	private static Parameter _user;
	private static string _lastAuthType = string.Empty;
	private static readonly Parameter _pushSetting = new Parameter();
	private static readonly Dictionary<string, Parameter> _localPush = new Dictionary<string, Parameter>();

	private static readonly Queue<System.Action> _answers = new Queue<System.Action>();
	private static AnswerPump _pump;

	/// <summary>Delivers the queued answers once a frame, on the main thread.</summary>
	public class AnswerPump : MonoBehaviour
	{
		void Update()
		{
			int count = _answers.Count;
			while (count-- > 0)
			{
				_answers.Dequeue()();
			}
		}
	}

	private static void Enqueue(System.Action answer)
	{
		_answers.Enqueue(answer);
		if (_pump == null)
		{
			GameObject go = new GameObject("C2SModule");
			Object.DontDestroyOnLoad(go);
			_pump = go.AddComponent<AnswerPump>();
		}
	}

	private static void Answer(Api api, Parameter arg, Error error)
	{
		Enqueue(() => { if (_commonResult != null) _commonResult(api, arg, error); });
	}

	private static void Answer(Callback callback, Parameter arg, Error error)
	{
		if (callback != null)
		{
			Enqueue(() => callback(arg, error));
		}
	}

	private static bool IsReady(out Error error)
	{
		error = _initialized ? null : new Error(ERROR_NOT_INITIALIZED, "not initialized");
		return _initialized;
	}

	private static object Get(Parameter arg, string key)
	{
		object value;
		return (arg != null && arg.TryGetValue(key, out value)) ? value : null;
	}

	/// <summary>Values of the signed-in user ("vid", "uid", "sessionToken", "authType"); empty when signed out.</summary>
	internal static string UserValue(string key)
	{
		object value = Get(_user, key);
		return value == null ? string.Empty : value.ToString();
	}

	public static class Social
	{
		public static void SetCommonResultDelegate(ResultDelegate resultDelegate)
		{
			_commonResult = resultDelegate;
		}

		public static bool Initialize(Parameter arg, out Error error)
		{
			error = null;
			_initialized = true;

			Parameter info = new Parameter();
			info["did"] = _did;
			info["isPGSLogin"] = "false";
			Answer(Api.INITIALIZE, info, null);
			return true;
		}

		/// <summary>There is no web view: the page closes as soon as it opens.</summary>
		public static bool Show(Parameter arg, out Error error)
		{
			return Show(arg, out error, null);
		}

		public static bool Show(Parameter arg, out Error error, Callback callback)
		{
			if (!IsReady(out error)) return false;

			Parameter closed = new Parameter();
			closed["type"] = Get(arg, "type");
			closed["state"] = "closed";
			if (callback != null) Answer(callback, closed, null);
			else Answer(Api.SOCIAL_SHOW, closed, null);
			return true;
		}
	}

	public static class Sns
	{
		public static string GetLoginType()
		{
			return _lastAuthType;
		}

		/// <summary>Signs in as this device's guest; the account is kept until Logout.</summary>
		public static bool Login(Parameter arg, out Error error, Callback callback)
		{
			if (!IsReady(out error)) return false;

			if (_user == null)
			{
				_user = new Parameter();
				_user["vid"] = System.Guid.NewGuid().ToString("N");
				_user["uid"] = System.Guid.NewGuid().ToString("N");
				_user["authType"] = "guest";
			}
			_user["sessionToken"] = System.Guid.NewGuid().ToString("N");
			_lastAuthType = (string)_user["authType"];

			Answer(callback, new Parameter(_user), null);
			return true;
		}

		public static bool Logout(Parameter arg, out Error error)
		{
			if (!IsReady(out error)) return false;

			_user = null;
			_lastAuthType = string.Empty;
			Answer(Api.LOGOUT, new Parameter(), null);
			return true;
		}

		public static bool Show(Parameter arg, out Error error)
		{
			return Social.Show(arg, out error, null);
		}

		/// <summary>No outside service account is linked here.</summary>
		public static bool Session(Parameter arg, out Error error)
		{
			if (!IsReady(out error)) return false;

			Parameter session = new Parameter();
			session["service"] = Get(arg, "service");
			session["isAuthorized"] = "false";
			Answer(Api.SNS_SESSION, session, null);
			return true;
		}

		/// <summary>One entry a requested vid; a guest has no nickname.</summary>
		public static bool User(Parameter arg, out Error error, Callback callback)
		{
			if (!IsReady(out error)) return false;

			List<object> list = new List<object>();
			List<string> vids = Get(arg, "vid") as List<string>;
			if (vids != null)
			{
				foreach (string vid in vids)
				{
					Dictionary<string, object> item = new Dictionary<string, object>();
					item["vid"] = vid;
					list.Add(item);
				}
			}

			Parameter users = new Parameter();
			users["list"] = list;
			Answer(callback, users, null);
			return true;
		}
	}

	public static class Inapp
	{
		/// <summary>Nothing is ever paid: the answer is "not purchased".</summary>
		public static bool Purchase(Parameter arg, out Error error)
		{
			if (!IsReady(out error)) return false;

			Answer(Api.INAPP_PURCHASE, null, new Error(ERROR_NOT_PURCHASED, "not purchased. pid=" + Get(arg, "pid")));
			return true;
		}

		/// <summary>Nothing was ever purchased: the answer is an empty list.</summary>
		public static bool Restore(Parameter arg, out Error error)
		{
			if (!IsReady(out error)) return false;

			Parameter restored = new Parameter();
			restored["list"] = new List<object>();
			Answer(Api.INAPP_DESC_RESTORE, restored, null);
			return true;
		}

		public static bool Finish(Parameter arg, out Error error)
		{
			if (!IsReady(out error)) return false;

			Answer(Api.INAPP_FINISH, new Parameter(), null);
			return true;
		}
	}

	public static class Promotion
	{
		/// <summary>There is no promotion page: it closes as soon as it opens.</summary>
		public static bool Show(Parameter arg, out Error error)
		{
			if (!IsReady(out error)) return false;

			Parameter closed = new Parameter();
			closed["type"] = Get(arg, "type");
			Answer(Api.PROMOTION_SHOW, closed, null);
			return true;
		}

		public static long GetOfferwallState()
		{
			return OFFERWALL_STATE_DEACTIVATION;
		}
	}

	public static class Push
	{
		/// <summary>Keeps the settings given and answers all settings kept.</summary>
		public static bool Description(Parameter arg, out Error error, Callback callback)
		{
			if (!IsReady(out error)) return false;

			if (arg != null)
			{
				foreach (KeyValuePair<string, object> pair in arg) _pushSetting[pair.Key] = pair.Value;
			}
			Answer(callback, new Parameter(_pushSetting), null);
			return true;
		}

		/// <summary>Kept by pushId; there is no device notification to show it.</summary>
		public static bool Register(Parameter arg, out Error error)
		{
			if (!IsReady(out error)) return false;

			_localPush[System.Convert.ToString(Get(arg, "pushId"))] = new Parameter(arg);
			return true;
		}

		public static bool Unregister(Parameter arg, out Error error)
		{
			if (!IsReady(out error)) return false;

			_localPush.Remove(System.Convert.ToString(Get(arg, "pushId")));
			return true;
		}
	}

	public static class Tracker
	{
		public static bool SetEnable(Parameter arg, out Error error)
		{
			return IsReady(out error);
		}

		/// <summary>Events go to the log only.</summary>
		public static bool SendEvent(Parameter arg, out Error error)
		{
			if (!IsReady(out error)) return false;

			Debug.LogFormat("[C2SModule] tracker event '{0}'", Get(arg, "event"));
			return true;
		}
	}
}
