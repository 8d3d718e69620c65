/*
 * Fades an Image's color from its current value to a goal color on unscaled time. Apply cancels
 * any running fade, clamps the time to 0.01 to 5 seconds and starts the coroutine. The process
 * stays non-null until the fade ends, which lets CartoonComponent wait on it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CartoonEffect_BGColor : MonoBehaviour {
	private IEnumerator _process;
	public IEnumerator process { get { return _process; } }

	/* Interface */
	private Image bgImage;

	public void Apply(Image _bg_image, Color _color, float _trans_time)
	{
		Stop();

		bgImage = _bg_image;

		if(null != bgImage)
		{
			_trans_time = ExtendMath.Clamp(_trans_time, 0.01f, 5f);

			_process = OnProcess_ChangeBGColor(_color, _trans_time);
			StartCoroutine(_process);
		}
	}

	private void Stop()
	{
		if(null != _process)
		{
			StopCoroutine(_process);
			_process = null;
		}
	}

	IEnumerator OnProcess_ChangeBGColor(Color _color, float _trans_time)
	{
		if(null != bgImage)
		{
			Color _start_color = bgImage.color;
			Color _goal_color = _color;

			float _factor = 0f;
			while(_factor < 1.0f)
			{
				// For example, 0.5 seconds at 60 frames per second adds about 0.033 each frame.
				_factor += (Time.unscaledDeltaTime / _trans_time);
				_factor = ExtendMath.Clamp01(_factor);

				bgImage.color = Color.Lerp(_start_color, _goal_color, _factor);

				yield return null;
			}
		}

		_process = null;
	}
}
