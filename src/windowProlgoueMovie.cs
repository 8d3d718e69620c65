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
		_isSkipMovie = false;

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
	
	
	
	// 남은 영상을 건너뛴다
	private bool _isSkipMovie = false;

	/// <summary>
	/// Plays one clip on the window's movie component and waits until it ends or is skipped.
	/// </summary>
	private IEnumerator Movie_Open(string _movie_name)
	{
		MoiveComponet movie = GetComponentInChildren<MoiveComponet>(true);
		if (null == movie || _isSkipMovie)
			yield break;

		movie.Play(_movie_name);
		yield return null;

		while (false == _isSkipMovie && null != movie.MovieCtrl && MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING == movie.MovieCtrl.GetCurrentState())
			yield return null;
	}

	/// <summary>
	/// Ends the prologue: the clips left are skipped and the window closes, which goes to the lobby.
	/// </summary>
	private void EndMovie()
	{
		_isSkipMovie = true;
		CloseWindow();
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
