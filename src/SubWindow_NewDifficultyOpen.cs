using System.Collections;


/// <summary>
/// 신규 난이도 개방 표시
/// </summary>
public class SubWindow_NewDifficultyOpen : SubWindow
{
	public LocalizeString difficultyText;
	/// <summary>
	/// Touch is ignored until the delay coroutine sets this, so the tap that opened the popup
	/// cannot close it at once.
	/// </summary>
	private bool _isTouch = false;

	/// <summary>
	/// 윈도우 타입 반환
	/// </summary>
	protected override SubWindowType GetWindowType()
	{
		return SubWindowType.newDifficulty;
	}

	/// <summary>
	/// 처리 초기화 오버라이드
	/// </summary>
	protected override void InitWindow()
	{
	}

	/// <summary>
	/// 열기 프로세스 처리
	/// </summary>
	protected override IEnumerator OnProcess_Open()
	{
		Init();
		StartCoroutine(OnProcess_Delay());
		TouchEvent.eventClick += OnClickEvent;
		yield break;
	}

	/// <summary>
	/// 닫기 프로세스 처리
	/// </summary>
	protected override IEnumerator OnProcess_Close()
	{
		// Resets the touch gate and unsubscribes from the global click event, so a reopened popup
		// starts locked and handlers do not pile up.
		_isTouch = false;
		TouchEvent.eventClick -= OnClickEvent;
		yield return null;
	}

	private void Init()
	{
	}

	/// <summary>
	/// Any screen tap closes the popup, but only after the delay has opened the touch gate.
	/// </summary>
	private void OnClickEvent(int _id, float _curX, float _curY)
	{
		if (_isTouch)
		{
			CloseWindow();
		}
	}

	/// <summary>
	/// 일정시간 후 터치해제하는 딜레이 메서드.
	/// </summary>
	private IEnumerator OnProcess_Delay()
	{
		// Real-time wait, scaled by Time.timeScale; it gates touch only and does not close the
		// popup.
		yield return new UnityEngine.WaitForSeconds(3f);
		_isTouch = true;
	}

	/// <summary>
	/// 난이도 텍스트 지정
	/// </summary>
	/// <param name="_key"></param>
	private void SetText(string _key)
	{
		// The text field may be unassigned, in which case the key is ignored.
		if (null != difficultyText)
		{
			difficultyText.SetLocaleKey(_key);
		}
	}
}
