using UnityEngine;


using System;
using System.Net.Sockets;
using System.Text;

public partial class ExceptionHandler : MonoBehaviour
{
	private const char RSLASH	= '\\';
	
	//--------------------------------------
// init
	//--------------------------------------
	
	private static ExceptionHandler _instance = null;

	string urlget = "http://203.0.113.10:8089/api/log/cdnlog";
	string urlpost = "http://203.0.113.10:8089/api/log/cdnlogp";

	private ExceptionHandler() {}

	public static ExceptionHandler Instance {
		get {
			if(null == _instance) {
				GameObject go = new GameObject ();
				go.name = "ExceptionHandler";

				_instance = go.AddComponent<ExceptionHandler> ();

				DontDestroyOnLoad(go);
			} 
		
			return _instance;
		}
	}

	string did {
		get {
			return HiveSDKMgr.Instance.hive_did;
		}
	}

	/// <summary>
	/// The log server of config.json ("log_server", e.g. "http://127.0.0.1:18080"); it takes the
	/// place of urlpost's host. With none set no log is sent.
	/// </summary>
	public static string logServerAddress = string.Empty;

	static string lastSendMsg = string.Empty;
	public void SendLog(string msg)
	{
		SendLogPost (msg); // POST
	}

	/// <summary>
	/// Posts the log (Base64) with the device id (empty before the SDK is up) as a form to urlpost's
	/// path on the log server. The same message twice in a row is sent once.
	/// </summary>
	private void SendLogPost(string msg)
	{
		if (string.IsNullOrEmpty (logServerAddress) || msg == lastSendMsg)
			return;

		lastSendMsg = msg;

		string url = logServerAddress.TrimEnd ('/') + new Uri (urlpost).AbsolutePath;
		string device_id = (null != HiveSDKMgr.Instance) ? did : null;
		string form = "did=" + Uri.EscapeDataString (device_id ?? string.Empty) + "&log=" + Uri.EscapeDataString (EncodedString (msg));
		new WWW (url, Encoding.UTF8.GetBytes (form));
	}

	private string EncodedString(string msg) {
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes (msg);
		string encodedString = System.Convert.ToBase64String (bytes);

		return encodedString;
	}

	private string DecodedString(string encodedString) {
		byte[] bytes = System.Convert.FromBase64String (encodedString);
		string msg = System.Text.Encoding.UTF8.GetString (bytes);

		return msg;
	}



	

	//16진수로 변환하기
	private string StrToHex(string hex){  
		return StrToHex(hex, Encoding.UTF8);  
	}  
	
	private string StrToHex(string str, Encoding encoding){  
		if (string.IsNullOrEmpty(str)){  
			return string.Empty;  
		}  
		
		byte[] hex = encoding.GetBytes (str);  
		StringBuilder sb = new StringBuilder (hex.Length * 2);  
		foreach(byte p in hex){  
			sb.AppendFormat("{0:X2}",p);  
		}  
		return sb.ToString();  
	}  
	
	//다시 문자열로
	private string HexToStr(string hex){  
		return HexToStr(hex, Encoding.UTF8);  
	}  
	
	private string HexToStr(string hex, Encoding encoding){  
		
		if (string.IsNullOrEmpty(hex))  
		{  
			return string.Empty;  
		}  
		
		int val = hex.Length / 2;  
		if (val <= 0)  
		{  
			return string.Empty;  
		}  
		
		byte[] hexArray = new byte[val];  
		for (int i = 0; i < val; i++)  
		{  
			byte p = 0x20;  
			try {  
				p = Convert.ToByte (hex.Substring (i * 2, 2), 16);  
			} catch (Exception) {
				
			}
			
			
			hexArray [i] = p;  
		}  
		return encoding.GetString (hexArray);  
	}  
	
}
