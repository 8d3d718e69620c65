using UnityEngine;

public partial class GuildSubWindow : MonoBehaviour {

	// =================
	// Game Event
	public void Open(EGuildSubWinType _reserve_type = EGuildSubWinType.None) {
		if(_reserveType != _reserve_type) {
			_reserveType = _reserve_type;	
		}

		// Activating the object runs OnEnable, so Init runs here before the escape handler is
		// pushed.
		UIMgr.SetActive(gameObject, true);
		GameMgr.PushEscapeFunc(Close);
	}

	/// <summary>
	/// Undoes Open: pops the escape handler, hides, and tells the guild window which sub-window it
	/// reserved next.
	/// </summary>
	public void Close() {
		CloseUI();
		GuildMgr.Instance.CloseGuildSubWindow(_reserveType);
	}

	/// <summary>
	/// Hides and pops the escape handler, so a sub-window hidden by the next one leaves no Back
	/// behind; hiding runs OnDisable and so Clear.
	/// </summary>
	public void CloseUI() {
		GameMgr.PopEscapeFunc(Close);
		UIMgr.SetActive(gameObject, false);
	}

	// =================
	// Mono
	void OnEnable() {
		Init();
	}

	void OnDisable() {
		Clear();
	}

	// 열린 채로 지워지면 (재시작이 UI 를 지울 때) ESC 함수도 같이 뺀다
	void OnDestroy() {
		GameMgr.PopEscapeFunc(Close);
	}

	/// <summary>
	/// Subclasses set up and tear down here so each open starts fresh.
	/// </summary>
	protected virtual void Init() {}
	protected virtual void Clear() {}

	EGuildSubWinType			_reserveType;
}
