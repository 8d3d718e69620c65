/*
 * Plays a boss sequence through its own camera. The start coroutine fades to black, plays the
 * boss's first sound, swaps the captured main camera for the sequence camera and fades back in.
 * The end coroutine fades to black from the current level, restores the main camera and
 * deactivates the object. Animation hooks and ShowUI play the later boss sounds.
 */
using System.Collections;
using UnityEngine;
using DefineSound.UI;

[AddComponentMenu("M3/SequenceView/SequenceView")]
public partial class SequenceView : MonoBehaviour
{
	public Camera sequenceCamera;
	/// <summary>
	/// Seconds the screen is held black before the camera swap; the start coroutine waits for it in
	/// scaled time.
	/// </summary>
	[Range(0.01f, 5.0f)]
	public float fadeInTransTime = 0.5f;
	/// <summary>
	/// Seconds for each intensity ramp, in unscaled time. The range keeps inspector values above
	/// zero, which matters because each frame divides by this value.
	/// </summary>
	[Range(0.01f, 5.0f)]
	public float fadeOutTransTime = 0.5f;

	public SequenceUIType uiType;
	public SequenceBossType BossType;
	public bool isPlaying { get; private set; }
	private Animation _animation;
	private string _aniName;

	private IEnumerator _processStart;
	private IEnumerator _processEnd;

	private SequenceViewCaptureData _captureData;

    private FocusOnBossWindow _focusOnBossWindow;

	/// <summary>
	/// Stops any playback the Animation began and keeps the sequence camera off until the view
	/// starts.
	/// </summary>
	void Awake()
	{
		_animation = GetComponent<Animation>();
		if (null != _animation)
		{
			AnimationClip _clip = _animation.clip;
			if (null != _clip)
			{
				_aniName = _clip.name;
			}
			_animation.Stop();
		}

		if (null != sequenceCamera)
		{
			sequenceCamera.enabled = false;
		}
	}

	public void StartView_Force()
	{
		if (null != _captureData.mainCamera)
		{
			_captureData.mainCamera.enabled = false;
		}

		if (null != sequenceCamera)
		{
			sequenceCamera.enabled = true;
		}
	}

    public void ShowUI()
    {
        if (null != _focusOnBossWindow)
        {
            _focusOnBossWindow.ShowUI(true);
        }
		SequenceBossSound(BossType, 3);
    }

	public void EndView_Force()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs only while playing and active, because a coroutine cannot start on an inactive object.
	/// Any running fade is stopped first, so two fades never write the intensity together.
	/// </summary>
	public void EndView_Fade()
	{
		if (isPlaying && isActiveAndEnabled)
		{
			StopProcess();

			_processEnd = OnProcess_End();
			StartCoroutine(_processEnd);
		}
	}

	void StopProcess()
	{
		if (null != _processStart)
		{
			StopCoroutine(_processStart);
			_processStart = null;
		}

		if (null != _processEnd)
		{
			StopCoroutine(_processEnd);
			_processEnd = null;
		}
	}

	IEnumerator OnProcess_Start()
	{
		PostEffect_Fade _fade_effect = sequenceCamera.GetComponent<PostEffect_Fade>();
		if (null != _fade_effect)
		{
			_fade_effect.enabled = true;
			_fade_effect.fadeColor = Color.black;
			_fade_effect.intensity = 1.0f;
		}

		// fade out wait
		yield return new WaitForSeconds(fadeInTransTime);

		SequenceBossSound(BossType, 1);

		if (null != _captureData.mainCamera)
		{
			_captureData.mainCamera.enabled = false;
		}

		if (null != sequenceCamera)
		{
			sequenceCamera.enabled = true;
		}

		float _factor = 0.0f;
		while (_factor < 1.0f)
		{
			// With fadeOutTransTime 0.5 at 60 frames per second, each frame adds about 0.033, so
			// the fade takes about 30 frames. Clamp01 makes the last step land exactly on 1.
			_factor += Time.unscaledDeltaTime / fadeOutTransTime;
			_factor = ExtendMath.Clamp01(_factor);

			if (null != _fade_effect)
			{
				_fade_effect.intensity = ExtendMath.Lerp(1.0f, 0.0f, _factor);
			}

			yield return null;
		}

		_processStart = null;
	}

	IEnumerator OnProcess_End()
	{
		float _start_value = 0.0f;
		PostEffect_Fade _fade_effect = sequenceCamera.GetComponent<PostEffect_Fade>();
		if (null != _fade_effect)
		{
			_fade_effect.fadeColor = Color.black;
			// Starting from the current intensity lets an interrupted fade-in carry on smoothly:
			// at 0.4 the ramp runs from 0.4 to 1 instead of jumping.
			_start_value = _fade_effect.intensity;
		}

		float _factor = 0.0f;
		while (_factor < 1.0f)
		{
			_factor += Time.unscaledDeltaTime / fadeOutTransTime;
			_factor = ExtendMath.Clamp01(_factor);

			if (null != _fade_effect)
			{
				_fade_effect.intensity = ExtendMath.Lerp(_start_value, 1.0f, _factor);
			}

			yield return null;
		}

		if (null != _captureData.mainCamera)
		{
			_captureData.mainCamera.enabled = true;
		}

		if (null != sequenceCamera)
		{
			if (null != _fade_effect)
			{
				_fade_effect.enabled = false;
			}
			sequenceCamera.enabled = false;
		}

		// Cleared before SetActive(false), which stops this object's coroutines.
		_processEnd = null;

		gameObject.SetActive(false);
	}

	/// <summary>
	/// Each hook plays step 2 of the current BossType, whatever the hook's own name says.
	/// </summary>
	public void HabocSmash()
	{
		SequenceBossSound(BossType, 2);
	}

	public void FantarsWail()
	{
		SequenceBossSound(BossType, 2);
	}

	public void NumeroWail()
	{
		SequenceBossSound(BossType, 2);
	}

	public void PhaethonSount()
	{
		SequenceBossSound(BossType, 2);
	}

	public void DrakeSound()
	{
		SequenceBossSound(BossType, 2);
	}

	/// <summary>
	/// Plays the boss's sequence clip for the step (1 after the fade-in, 2 from the animation hooks,
	/// 3 with the UI) as a UI sound; a step the boss has no clip for plays nothing.
	/// </summary>
	private void SequenceBossSound(SequenceBossType _type, int _index)
	{
		UISoundType[] _sounds = null;
		switch (_type)
		{
			case SequenceBossType.Fantars:
				_sounds = new UISoundType[] { UISoundType.Sequence_fantaras_1, UISoundType.Sequence_fantaras_2, UISoundType.Sequence_fantaras_3 };
				break;
			case SequenceBossType.Haboc:
				_sounds = new UISoundType[] { UISoundType.Sequence_haboc_1, UISoundType.Sequence_haboc_2, UISoundType.Sequence_haboc_3 };
				break;
			case SequenceBossType.Kraken:
				_sounds = new UISoundType[] { UISoundType.Sequence_kraken_1, UISoundType.Sequence_kraken_2 };
				break;
			case SequenceBossType.Numero:
				_sounds = new UISoundType[] { UISoundType.Sequence_numero_1, UISoundType.Sequence_numero_2, UISoundType.Sequence_numero_3 };
				break;
			// Phaethon and Drake have one clip each, played from their own animation hook.
			case SequenceBossType.Phaethon:
				_sounds = new UISoundType[] { UISoundType.None, UISoundType.Sequence_phaethon };
				break;
			case SequenceBossType.Drake:
				_sounds = new UISoundType[] { UISoundType.None, UISoundType.Sequence_drake };
				break;
		}

		// Steps are 1-based. Kraken has no third clip, and Phaethon and Drake hold None in the
		// first slot, so their step 1 passes None to PlayUISound.
		if (null != _sounds && 0 < _index && _index <= _sounds.Length)
		{
			SoundMgr.PlayUISound(_sounds[_index - 1]);
		}
	}

	private void OnCaptureData()
	{
		// Captures only once until ReturnCaptureData clears the flag, so a second call keeps the
		// first camera.
		if (!_captureData.isCapture)
		{
			_captureData.isCapture = true;

			_captureData.useScreenEffect = ScreenEffectMgr.useScreenEffect;
			_captureData.mainCamera = Camera.main;
		}
	}

	private void ReturnCaptureData()
	{
		if (_captureData.isCapture)
		{
			_captureData.isCapture = false;

			ScreenEffectMgr.useScreenEffect = _captureData.useScreenEffect;
			_captureData.mainCamera = null;
		}
	}
}
