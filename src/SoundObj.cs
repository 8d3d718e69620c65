/*
 * Plays one clip on an AudioSource and deactivates itself when done, so the object can be reused.
 * Play sets an expiry time and Update calls Stop once real time passes it. OnDisable clears the
 * clip and callback for the next use.
 */
using System;
using UnityEngine;

public partial class SoundObj : MonoBehaviour
{
	public Action<SoundObj> callbackStop;
	private string _soundname;
	public AudioSource soundTarget;

	private bool _playing;
	private float _expireTime;

	public string SoundName
	{
		get { return _soundname; }
		set { _soundname = value; }
	}

	public float volume
	{
		get { return soundTarget.volume; }
		set { soundTarget.volume = value; }
	}

	public void Play(AudioClip _audio_clip)
	{
		soundTarget.clip = _audio_clip;
		if (null != _audio_clip)
		{
			// Real time ignores timeScale: a 2 s clip started at 10 s expires at 12.5 s. A null
			// clip clears the source without playing.
			_expireTime = Time.realtimeSinceStartup + _audio_clip.length + 0.5f;
			soundTarget.Play();
			_playing = true;
		}
	}

	/// <summary>
	/// Stops the clip, tells the owner, and switches the object off for reuse.
	/// </summary>
	public void Stop()
	{
		soundTarget.Stop();
		if (null != callbackStop)
		{
			callbackStop(this);
		}
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
		_playing = false;
		callbackStop = null;
		soundTarget.clip = null;
	}

	void Update()
	{
		if (_playing && _expireTime <= Time.realtimeSinceStartup)
		{
			Stop();
		}
	}
}
