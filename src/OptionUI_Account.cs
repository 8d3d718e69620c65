/*
 * Shows account details in the options panel: on each enable it fills nickname and player id,
 * places the server label and sets button states, and while enabled it listens to the SDK's Google
 * and Facebook login events to recolour those buttons. Logout goes through a confirm box whose OK
 * clears push alarms and battle data before the SDK logout.
 */
using System;

using ProtoDefine;

using UnityEngine;
using UnityEngine.UI;
using ProtoDefine.GameProtocol;


/// <summary>
/// 옵션 계정 컨트롤
/// </summary>
public partial class OptionUI_Account : MonoBehaviour
{
	[SerializeField]
	public ServerSelectStruct _ServerSelect;


	public UIAssetIcon accountPicture;
	public LocalizeString hiveIDText;
	public LocalizeString nickNameText;
	public Button btnGoogle;
	public Button btnFacebook;
	public Button btnLogout;
	public Button ServiceCenter;
	public LocalizeString txtLogoutText;
	public Text gameVersionText;
	public float AccountSizeValue = 5.5f;


	/// <summary>
	/// 구글 로그인
	/// </summary>
	public void OnClick_Google()
	{
	}

	/// <summary>
	/// 페이스북 로그인
	/// </summary>
	public void OnClick_Fackbook()
	{
		HiveSDKMgr.Instance.ShowSocial_User();
	}

	/// <summary>
	/// 히브카페
	/// </summary>
	public void OnClick_Hive()
	{
		HiveSDKMgr.Instance.ShowSocial_Cafe();
	}

	// 로그아웃 버튼: 묻고 나서 로그아웃
	void OnClick_Logout()
	{
		Helper_MsgBox.ShowAsk("msgbox_logout", OnMsgBoxEvent_Logout, true);
	}

	// 로그아웃/연계해제
	void OnMsgBoxEvent_Logout(bool _is_ok)
	{
		if (_is_ok)
		{
			DataStorage.Option_Push.AllUnLoadPushAlarm();
			DataStorage.Battle.Reset();
			NKBaseSDK.logout();
		}
	}

	/// <summary>
	/// 이용약관
	/// </summary>
	public void OnClick_GameClause()
	{
	}

	/// <summary>
	/// The logout listener is added here, not in OnEnable, so reopening the panel does not stack
	/// duplicate handlers.
	/// </summary>
	void Awake()
	{
		InitGameVersion();
		HideServiceCenter();

		if (null != btnLogout)
		{
			btnLogout.onClick.AddListener(OnClick_Logout);
		}
	}

	void OnEnable()
	{
		if (HiveSDKMgr.useHive)
		{
			HiveSDKMgr.eventChangedGooglePlusLogin += OnChangedGooglePlusLogin;
			HiveSDKMgr.eventChangedFacebookLogin += OnChangedFacebookLogin;
		}

		InitAccount();
		InitServer();
		InitButtonState();
	}

	/// <summary>
	/// Unsubscribes the same handlers OnEnable added under the same useHive check, so a closed
	/// panel receives no login events and reopening adds no duplicates.
	/// </summary>
	void OnDisable()
	{
		if (HiveSDKMgr.useHive)
		{
			HiveSDKMgr.eventChangedGooglePlusLogin -= OnChangedGooglePlusLogin;
			HiveSDKMgr.eventChangedFacebookLogin -= OnChangedFacebookLogin;
		}
	}

	void OnChangedGooglePlusLogin(bool isLogin)
	{
		if (null != btnGoogle)
		{
			// The Google button is visible only for a Google login type; its colour is white when
			// logged in and grey otherwise.
			btnGoogle.gameObject.SetActive(HiveSDKMgr.Instance.hive_loginType == LoginType.GOOGLE_Plus);
			btnGoogle.image.color = (isLogin) ? Color.white : Color.grey;
		}
	}

	void OnChangedFacebookLogin(bool isLogin)
	{
		if (null != btnFacebook)
		{
			btnFacebook.image.color = (isLogin) ? Color.white : Color.grey;
		}
	}

	/// <summary>
	/// 계정 정보: 닉네임과 히브 ID
	/// </summary>
	void InitAccount()
	{
		if (null != nickNameText)
		{
			nickNameText.SetCustomText(AccountMgr.Instance.nickName);
		}

		if (null != hiveIDText)
		{
			hiveIDText.SetCustomText(HiveSDKMgr.Instance.hive_playerid);
		}
	}

	void InitGameVersion()
	{
		if (null != gameVersionText)
		{
			gameVersionText.text = string.Format("版本号 {0}", "2.0.9");
		}
	}

	/// <summary>
	/// 버튼 상태 갱신
	/// </summary>
	void InitButtonState()
	{
		OnChangedFacebookLogin(false);
		OnChangedGooglePlusLogin(HiveSDKMgr.Instance.isGooglePlusLogin);
		OnChangedFacebookLogin(HiveSDKMgr.Instance.isFacebookLogin);

		if (null != txtLogoutText)
		{
			// Guest logins show the "linked" key instead of the logout key on the same button.
			string _text_key = "ui_setup_account_btn_logout";
			if (HiveSDKMgr.Instance.hive_loginType == LoginType.HIVE_GUEST)
			{
				_text_key = "ui_setup_account_btn_linked";
			}
			txtLogoutText.SetLocaleKey(_text_key);
		}
	}

	/// <summary>
	/// 고객센터 버튼 감춤 처리
	/// </summary>
	void HideServiceCenter()
	{
		if (null != ServiceCenter)
		{
			ServiceCenter.gameObject.SetActive(false);
		}
	}

	void InitServer()
	{
		// Outside formal service the server label is hidden; in formal service it names the
		// current server type, using "ui_server_" plus the type name in lower case.
		if (!GameServer.IsFormalService)
		{
			if (null != _ServerSelect.ServerLocalText)
			{
				UIMgr.SetActive(_ServerSelect.ServerLocalText.gameObject, false);
			}
		}
		else
		{
			GameServerType serverType = GameServer.curGameServerType;

			if (null != _ServerSelect.ServerLocalText)
			{
				UIMgr.SetActive(_ServerSelect.ServerLocalText.gameObject, true);
				string serverKey = string.Format("ui_server_{0}", serverType.ToString().ToLower());

				if (null != nickNameText.localizeTarget)
				{
					// Places the label just right of the nickname text: a preferred width of 120
					// at x 10 with AccountSizeValue 5.5 puts it at x 135.5, on the same y.
					_ServerSelect.ServerLocalText.transform.localPosition = new Vector3(nickNameText.localizeTarget.preferredWidth + nickNameText.transform.localPosition.x + AccountSizeValue, nickNameText.transform.localPosition.y);
				}

				_ServerSelect.ServerLocalText.SetLocaleKey(serverKey);
				_ServerSelect.ServerLocalText.RefreshFont();
				// The locale is refreshed first so the parentheses wrap the localized server name,
				// and the underline is then sized to the preferred width of the final wrapped
				// text.
				_ServerSelect.ServerLocalText.RefreshLocale();
				_ServerSelect.ServerLocalText.localizeTarget.text = string.Format("({0})",
				_ServerSelect.ServerLocalText.localizeTarget.text);
				_ServerSelect.underline.sizeDelta = new Vector2(_ServerSelect.ServerLocalText.localizeTarget.preferredWidth, _ServerSelect.underline.sizeDelta.y);
			}
		}
	}

	[Serializable]
	public struct ServerSelectStruct
	{
		public LocalizeString ServerLocalText;
		public RectTransform underline;
	}
}
