// Stand-in for the movie player plugin's MediaPlayerCtrl. There is no video here: a clip that is played
// reports its end on the next frame, and there is no video texture.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE
	{
		NOT_READY,
		PLAYING,
		PAUSED,
		END,
	}

	private MEDIAPLAYER_STATE _state = MEDIAPLAYER_STATE.NOT_READY;

	/// <summary>With no video there is no clip to load.</summary>
	public void Load(string strFileName)
	{
	}

	public MEDIAPLAYER_STATE GetCurrentState()
	{
		return _state;
	}

	public void Play()
	{
		_state = MEDIAPLAYER_STATE.PLAYING;
	}

	/// <summary>With no video there is no size to fit.</summary>
	public void Resize()
	{
	}

	public Texture GetVideoTexture()
	{
		return null;
	}

	void Update()
	{
		if (_state == MEDIAPLAYER_STATE.PLAYING)
		{
			_state = MEDIAPLAYER_STATE.END;
		}
	}
}
