/*
 * Sizes the intro scroll content to the intro text: width from this object's rect, height from the
 * text's preferred height.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScrollContent_GuildIntro : MonoBehaviour
{
	public Text						introText;
	
	public RectTransform			contentRectTransform;

	private RectTransform			_textRectTransform;

	public void						Align()
	{
		StartCoroutine(OnProcess_Size());
	}
	
	private IEnumerator				OnProcess_Size()
	{
		// Waits one frame so the size is measured after text set earlier in the same frame.
		yield return null;
		
		if(null != introText && null != contentRectTransform && null != _textRectTransform)
		{
			Vector2 size			= Vector2.zero;
			size.x					= _textRectTransform.rect.width;
			size.y					= introText.preferredHeight;
			contentRectTransform.sizeDelta		= size;
		}
	}

	private void					Awake()
	{
		if(null == _textRectTransform)
		{
			_textRectTransform	= GetComponent<RectTransform>();
		}
	}
}
