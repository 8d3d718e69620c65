using UnityEngine;
using System.Collections;
/// <summary>
/// 오프닝 무비
/// </summary>
public partial class windowProlgoueMovie : MainWindow
{
	protected override void InitWindow ()
	{
	}
	
	protected override IEnumerator OnProcess_Open ()
	{
		// Always false, so playback hinges only on the unique-login check.
		bool noPlay = false;
		
		if(false == noPlay && SystemMgr.Instance.NetIsUniqueLoginLobby == false)
		{
			// The two clips play in sequence; the second waits for the first coroutine to finish.
			yield return StartCoroutine(Movie_Open("Prologue_1"));
			yield return StartCoroutine(Movie_Open("Prologue_2"));			
		}
		
		// Escape is registered only after playback, so it cannot end the movie while clips are
		// still playing.
		GameMgr.PushEscapeFunc(OnEscapeProcess);
	}
	
	protected override IEnumerator OnProcess_Close ()
	{
		// Popped before leaving for the lobby so the handler does not outlive the window.
		GameMgr.PopEscapeFunc(OnEscapeProcess);
		LoadScene.GotoLobby();
		yield return null;
	}
	
	protected override WindowType GetWindowType ()
	{
		return WindowType.prologueMovie;
	}
	
	
	
	public void OnClick_MovieEnd()
	{
		EndMovie();
	}

	private void OnEscapeProcess()
	{
		EndMovie();
	}
}
