// Stand-in for the NGUI pieces src calls: NGUITools, the tweens (UITweener, TweenColor, TweenPosition),
// UIPopupList with EventDelegate, and Localization. A tween runs in Update over its duration, through its
// animation curve when one is set.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>True anywhere but on a phone.</summary>
	public static bool IsSimulator()
	{
		return Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer;
	}

	/// <summary>A copy of the prefab under parent, at its origin with no rotation and unit scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public Style style = Style.Once;
	public AnimationCurve animationCurve;
	public float duration = 1f;

	/// <summary>0 at the start value, 1 at the end value.</summary>
	public float tweenFactor;

	private float _direction = 1f;

	public void ResetToBeginning()
	{
		tweenFactor = 0f;
		_direction = 1f;
		Sample(0f);
	}

	void Update()
	{
		tweenFactor += (duration > 0f) ? _direction * Time.deltaTime / duration : _direction;

		if (style == Style.Once)
		{
			if (tweenFactor >= 1f)
			{
				tweenFactor = 1f;
				enabled = false;
			}
		}
		else if (style == Style.Loop)
		{
			tweenFactor -= Mathf.Floor(tweenFactor);
		}
		else if (tweenFactor > 1f || tweenFactor < 0f)
		{
			tweenFactor = (tweenFactor > 1f) ? 2f - tweenFactor : -tweenFactor;
			_direction = -_direction;
		}

		Sample(animationCurve != null ? animationCurve.Evaluate(tweenFactor) : tweenFactor);
	}

	protected abstract void Sample(float factor);
}

/// <summary>Tweens the colour of the UI graphic on its object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	private Color _value = Color.white;

	public Color value
	{
		get
		{
			UnityEngine.UI.Graphic graphic = GetComponent<UnityEngine.UI.Graphic>();
			return (graphic != null) ? graphic.color : _value;
		}
		set
		{
			_value = value;
			UnityEngine.UI.Graphic graphic = GetComponent<UnityEngine.UI.Graphic>();
			if (graphic != null)
			{
				graphic.color = value;
			}
		}
	}

	protected override void Sample(float factor)
	{
		value = Color.Lerp(from, to, factor);
	}
}

/// <summary>Tweens the local position of its object.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback _callback;

	private EventDelegate(Callback callback)
	{
		_callback = callback;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	internal static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
		{
			del._callback();
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	/// <summary>The list whose onChange is running.</summary>
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	private string _value;

	/// <summary>Setting a new value runs onChange.</summary>
	public string value
	{
		get { return _value; }
		set
		{
			if (_value == value) return;

			_value = value;
			UIPopupList previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}
}

public static class Localization
{
	public static string[] knownLanguages;
	public static string language;
}
