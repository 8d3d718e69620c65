public partial class PushOption
{
	/// <summary>
	/// Defaults applied by the constructor: every option is on except night push.
	/// </summary>
	private const bool PUSH_DEF_USE_PUSH			= true;

	private const bool PUSH_DEF_USE_SOUND			= true;

	private const bool PUSH_DEF_USE_VIBRATE			= true;

	private const bool PUSH_DEF_USE_OPERATION_GCM	= true;

	private const bool PUSH_DEF_USE_OPERATION_LOCAL	= true;

	private const bool PUSH_DEF_USE_NOTICE			= true;

	private const bool PUSH_DEF_USE_NIGHT			= false;

	public enum RequestType
	{
		Load,

		Setting
	}

    //////////////////////////////////////////////////////////////////////////
    public bool usePush { get; private set; }
    public bool sound { get; private set; }
    public bool vibrate { get; private set; }
    public bool operationGCM { get; private set; }
    public bool operationLocal { get; private set; }
    public bool useNotice { get; private set; }
    public bool useNight { get; private set; }

    /// <summary>
    /// Callers set this before calling Set; only Setting enables toasts and the change event, and
    /// nothing here resets it.
    /// </summary>
    public RequestType lastRequestType;

    //////////////////////////////////////////////////////////////////////////

    public PushOption() {
		SetDefault();
	}

	private void SetDefault() {
		usePush = PUSH_DEF_USE_PUSH;
		sound = PUSH_DEF_USE_SOUND;
		vibrate = PUSH_DEF_USE_VIBRATE;
		operationGCM = PUSH_DEF_USE_OPERATION_GCM;
		operationLocal = PUSH_DEF_USE_OPERATION_LOCAL;
		useNotice = PUSH_DEF_USE_NOTICE;
		useNight = PUSH_DEF_USE_NIGHT;
	}

	public void Set(
		bool _usePush,
		bool _useSound, 
		bool _useVibrate, 
		bool _useGCM, 
		bool _useLocal, 
		bool _useNotice, 
		bool _useNight
		) {

		// ShowToast runs before the assignments because it compares the current properties with
		// the new values; after them every pair would be equal and no toast would show.
		ShowToast(usePush, _usePush, useNotice, _useNotice, useNight, _useNight);

		usePush = _usePush;
		sound = _useSound;
		vibrate = _useVibrate;
		operationGCM = _useGCM;
		operationLocal = _useLocal;
		useNotice = _useNotice;
		useNight = _useNight;

        // Any Setting request raises the event when it has a subscriber, even if no value changed;
        // Load requests never do.
        if (lastRequestType == RequestType.Setting && HiveSDKMgr.eventChangedPushOption != null)
        {
            HiveSDKMgr.eventChangedPushOption();
        }
		
	}

	/// <summary>
	/// A setting request that turns push, notice or night push on or off shows a toast with the date
	/// of the change (loading shows none).
	/// </summary>
	private void ShowToast(bool _prevPush, bool _usePush, bool _prevNotice, bool _useNotice, bool _prevNight, bool _useNight)
	{
		if (lastRequestType != RequestType.Setting) {
			return;
		}

		// Local date as year-month-day, passed as the argument of each localized message.
		string date = System.DateTime.Now.ToString("yyyy-MM-dd");
		// Only push, notice and night changes show a toast, one per changed flag; for example, a
		// Setting that turns push off and night on shows the push-off and night-on messages.
		if (_prevPush != _usePush) {
			ToastManager.Instance.Show(LocalizeMgr.GetLocalizeString(_usePush ? "ui_push_toast_on" : "ui_push_toast_off", date));
		}
		if (_prevNotice != _useNotice) {
			ToastManager.Instance.Show(LocalizeMgr.GetLocalizeString(_useNotice ? "ui_notice_toast_on" : "ui_notice_toast_off", date));
		}
		if (_prevNight != _useNight) {
			ToastManager.Instance.Show(LocalizeMgr.GetLocalizeString(_useNight ? "ui_night_toast_on" : "ui_night_toast_off", date));
		}
	}

}
