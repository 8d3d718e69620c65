/*
 * Push option popup. Save stores the options through OptionUI_Push; a coroutine then waits for any
 * running network request, sends the stored event push value to the server, and waits for that
 * request to finish. The window closes when NetworkMgr reports the push option changed. Closing
 * unsubscribes and stops the coroutine.
 */
using System.Collections;

public partial class subwindowPushOption : SubWindow
{
    protected override SubWindowType GetWindowType()
    {
        return ( SubWindowType.pushoption );
    }

    protected override void InitWindow()
    {
        return;
    }

    bool IsChange = false;

    public OptionUI_Push optionGame;
    protected override IEnumerator OnProcess_Open()
    {
        IsChange = false;

        if ( null != optionGame )
            optionGame.InitEvent();

        NetworkMgr.eventChangePushOption += OnChangeEventPush;

        yield return null;
    }

    protected override IEnumerator OnProcess_Close()
    {
        NetworkMgr.eventChangePushOption -= OnChangeEventPush;

        IsChange = false;

		OnProcess_SavePush = null;

		// Stops the save coroutine if the window closes before the server replies.
		StopAllCoroutines();

		yield return null;
    }

    /// <summary>
    /// The server took the push option: the window closes.
    /// </summary>
    void OnChangeEventPush(int _event_push)
    {
        IsChange = true;
        CloseWindow();
    }

    public void OnClick_SavePush()
    {
        if ( null != optionGame )
            optionGame.SaveOption();

		OnProcess_SavePush = IE_ChangePushOption();
		StartCoroutine(OnProcess_SavePush);
    }
	IEnumerator OnProcess_SavePush;

	IEnumerator IE_ChangePushOption()
	{
		// Waits so the new request is not sent while another one is still running.
		while (NetworkMgr.GetInstance().isRequestingStatus())
			yield return null;

		Protocol.RequestAccountChangePushOption(NetworkMgr.GetInstance().mHttp2_API, DataStorage.Option_Push.LoadEventPush());

		while (NetworkMgr.GetInstance().isRequestingStatus())
			yield return null;
	}
}
